/*
 * Scene controller that other scripts and UI buttons call into: it shows the pause, game-over and
 * level-complete screens, scales time for pausing, reloads or leaves the scene, and forwards shoot
 * and up-button presses to the Player. Its three music objects are switched by playMusic so only
 * one is active, and currentMusic, set there, is what pausing mutes and resuming restores.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [SerializeField]
    private float restartDelay;
    [SerializeField]
    private GameObject completeLevelUI;
    public GameObject pauseMenu;
    public GameObject GameOverMenu;
    public GameObject FireButton;
    public GameObject GoUpButton;
    public GameObject Audio;
    public GameObject AudioLevel;
    public GameObject InvincibleMusic;
    GameObject currentMusic;

    void Start()
    {
        playMusic(AudioLevel);
    }


    public void GoToMenu()
    {
        
        if (GameObject.Find("music")!= null) {
            Destroy(GameObject.Find("music"));
        }
        
        // Time.timeScale is global and persists across scene loads, so a paused or slowed game
        // would otherwise start the next scene frozen or slow.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Main Menu");
    }
    
    public void RestartGame()
    {
        if (GameObject.Find("music")!= null) {
            Destroy(GameObject.Find("music"));
        }
        
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }
    public void PauseGame()
    {
        GoUpButton.SetActive(false);
        pauseMenu.SetActive(true);
        currentMusic.SetActive(false);
        // A timeScale of 0 also makes Player.Update skip input, movement and its death check.
        Time.timeScale = 0f;
        
    }
    
    public void Resume()
    {
        GoUpButton.SetActive(true);
        pauseMenu.SetActive(false);
        currentMusic.SetActive(true);
        Time.timeScale = 1f;
    }
    
    public void GameIsOver()
    {
        pauseMenu.SetActive(false);
        GoUpButton.SetActive(false);
        FireButton.SetActive(false);
        GameOverMenu.SetActive(true);
        if(Audio != null)playMusic(Audio);
        
    }
    
    
    public void PlayerIsInvincible()
    {
        playMusic(InvincibleMusic);
    }
    
    public void PlayerNoLongerInvincible()
    {
        playMusic(AudioLevel);
    }

    public void CompleteLevel()
    {
        completeLevelUI.SetActive(true);
    }

    public void PlayerShoot()
    {
        FindObjectOfType<Player>().Shoot();
    }
    
    public void GoUp()
    {
       FindObjectOfType<Player>().GoUpButton(true);
    }
    /// <summary>
    /// Deactivates each assigned music object other than the requested one, then activates the
    /// request; e.g. playMusic(InvincibleMusic) turns off Audio and AudioLevel. The argument itself
    /// must not be null.
    /// </summary>
    private void playMusic(GameObject audio)
    {
    
        if (audio != Audio && Audio!=null)Audio.SetActive(false);
        
        if(audio != AudioLevel && AudioLevel!=null)AudioLevel.SetActive(false);
        
        if(audio != InvincibleMusic && InvincibleMusic!=null)InvincibleMusic.SetActive(false);
        
        
        currentMusic = audio;
        audio.SetActive(true);
    }
    
    
}
