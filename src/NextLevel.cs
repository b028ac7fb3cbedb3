/*
 * On trigger entry, restores normal time speed and completes the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevel : MonoBehaviour
{
   public GameManager gameManager;

   void OnTriggerEnter()
    {
        Time.timeScale = 1.0f;
        gameManager.CompleteLevel();
    }
}
