/*
 * Completes the level as soon as any collider enters this trigger.
 */
using UnityEngine;

public class EndTrigger : MonoBehaviour
{
    public GameManager gameManager;

    void OnTriggerEnter(Collider other)
    {
      gameManager.CompleteLevel();
    }
}
