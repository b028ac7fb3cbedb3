/*
 * Keeps this object at a fixed offset from the player each frame, and stops following once the
 * player is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class follow : MonoBehaviour
{
    public Transform player;
    public Vector3 offset;



    void Update()
    {
        if (player !=null)
        { 
        transform.position = player.position + offset;
        }
    }
}
