/*
 * Menu button handlers: Play and Restart both load the scene "Level 1", and Quit exits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void Play()
    {
        SceneManager.LoadScene("Level 1");
    }

    public void Quit()
    {
        Application.Quit();
        Debug.Log("Quit");
    }

    public void Restart()
    {
        SceneManager.LoadScene("Level 1");
        Debug.Log("The game has been restarted.");
    }
}
