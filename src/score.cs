/*
 * Shows the player's z position, rounded to a whole number, as the score text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class score : MonoBehaviour
{

    public Transform player;
    public Text scoretext;


    void Update()
    {
        scoretext.text = player.position.z.ToString("0");
    }
}
