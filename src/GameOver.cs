/*
 * Keeps a count of boxes resting on targets, across scene loads. The first instance becomes the
 * static singleton and survives loads, and later copies destroy themselves. Each IncrementBoxCount
 * call re-checks the win rule. A win waits two seconds, then loads the next build index. R reloads
 * the current scene and zeroes the count.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public static GameOver instance;
    public int numBoxes;
    public int numTargets;
    /// <summary>
    /// True during the two-second wait, so further win checks do not start a second load.
    /// </summary>
    bool loading;

    void Awake()
    {
        if (instance == null)
        {
            numBoxes = 0;
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
    public void Start()
    {
      numBoxes = 0;
    }


    public void UpdateGame()
    {
        if (numBoxes < 0)
        {
            numBoxes = 0;
        }
        // The scene at build index 3 needs 12 boxes; every other scene needs 3.
        if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            print("The number of triggers you have to reach is 30(minimum)!");
            numTargets = 12;
            print("Number of boxes you have completed: " + numBoxes);
            if (numBoxes == numTargets && !loading)
            {
                print("Game Over! You Win!");
                StartCoroutine(LoadNextLevel());
            }
        }
        else if (numBoxes == 3 && !loading)
        {
            print("Game Over! You Win!");
            StartCoroutine(LoadNextLevel());
        }

    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            numBoxes = 0;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    public void IncrementBoxCount(bool increment)
    {
        if (increment)
        {
            numBoxes++;
        } 
        else
        {
            numBoxes--;
        }
        UpdateGame();
    }

    IEnumerator LoadNextLevel()
    {
        loading = true;
        yield return new WaitForSeconds(2);
        // Zeroed here because the surviving singleton would otherwise carry the count into the
        // next scene.
        numBoxes = 0;
        loading = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
