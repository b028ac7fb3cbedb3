/*
 * Checks the player's position every frame: straying more than 10 units from z = 0 kills the
 * player and ends the game, and reaching the terrain's LevelEndPos on x completes the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ENDLEVEL : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    [SerializeField] private Player player;
    
    [SerializeField] private TerrainGenerator terrainend;
    

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            if (player.transform.position.z>10 || player.transform.position.z < -10)
            {
                player.KillPlayer();
                gameManager.GameIsOver();
            }
        }
        // CompleteLevel is called again on every frame while the player stays at or past the end.
        if (player != null && player.transform.position.x >= terrainend.LevelEndPos)
        {
            gameManager.CompleteLevel();
        }
    }
}
