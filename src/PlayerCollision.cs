/*
 * Hitting an obstacle-tagged collider disables the move component and reloads the current scene
 * through the GameManager.
 */
using UnityEngine;



public class PlayerCollision : MonoBehaviour
{
    public move movement;

    void OnCollisionEnter(Collision collisionInfo)
    {
        if(collisionInfo.collider.tag== "obstacle")
        {
            movement.enabled = false;
            FindObjectOfType<GameManager>().RestartGame();
        }

    }
}
