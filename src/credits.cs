/*
 * Button handlers for the credits screen: quit the application, or return to scene 0 and drop the
 * object named "music".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class credits : MonoBehaviour
{
    public void Quit()
    {
        Debug.Log("quitting");
        Application.Quit();
    }

    public void Menu()
    {
        SceneManager.LoadScene(0);
        // LoadScene finishes on a later frame, so this Find still searches the current scene.
        Destroy(GameObject.Find("music"));
    }


}
