/*
 * Runs one level: it counts the timer up or down on screen and tallies win triggers. When enough
 * triggers are in, it stops the timer and saves the best time under "Level" plus levelCount. In a
 * gauntlet it also reports to GauntletManager and moves on. WinCondition calls LevelComplete,
 * RisingThreat calls FailLevel, and keys restart, skip or quit.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{
    public TextMeshProUGUI timerText;
    public float timer;
    bool timerOn;

    /// <summary>
    /// Number of win triggers the level needs; compared against winAmount.
    /// </summary>
    public int winCount;
    /// <summary>
    /// Tally raised by LevelComplete; the level is won when it equals winCount.
    /// </summary>
    public int winAmount;
    public int levelCount;

    public bool countDown;
    public float countDownFrom;
    public float camDist;

    GauntletManager gauntletManager;
    bool gauntletOn;


    // Start is called before the first frame update
    void Start()
    {
        timerOn = true;

        if (countDown)
        {
            timer = countDownFrom;
        }

        // A found object converts to true, so this is set only when a run's manager survived into
        // this scene.
        gauntletOn = FindObjectOfType<GauntletManager>();
        gauntletManager = FindObjectOfType<GauntletManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (timerOn)
        {
            if (countDown)
            {
                timer -= Time.deltaTime;
                // Running out of countdown time restarts the level.
                if (timer < 0)
                {
                    FailLevel();
                }
            }
            else 
            {
                timer += Time.deltaTime;
            }
            timerText.text = timer.ToString("F");

            // timerOn is cleared inside, so this block runs in one frame only.
            if (winCount == winAmount)
            {
                if (countDown)
                {
                    timerOn = false;

                    if (gauntletOn)
                    {
                        gauntletManager.FinishLevel();
                    }

                    // The stored time is elapsed time, countDownFrom minus the time left: 30 with
                    // 12.5 left saves 17.5. A missing key reads as 0, which counts as no record.
                    float highscore = PlayerPrefs.GetFloat("Level" + levelCount.ToString());

                    if (highscore == 0)
                    {
                        PlayerPrefs.SetFloat("Level" + levelCount.ToString(), countDownFrom - timer);
                    }
                    else
                    {
                        if (countDownFrom - timer < highscore)
                        {
                            PlayerPrefs.SetFloat("Level" + levelCount.ToString(), countDownFrom - timer);
                        }
                    }
                }
                else
                {
                    timerOn = false;

                    if (gauntletOn)
                    {
                        gauntletManager.FinishLevel();
                    }

                    float highscore = PlayerPrefs.GetFloat("Level" + levelCount.ToString());

                    if (highscore == 0)
                    {
                        PlayerPrefs.SetFloat("Level" + levelCount.ToString(), timer);
                    }
                    else
                    {
                        if (timer < highscore)
                        {
                            PlayerPrefs.SetFloat("Level" + levelCount.ToString(), timer);
                        }
                    }
                }

                // Outside a gauntlet the level stays loaded with the timer stopped. Inside one,
                // level 8 ends the run and other levels load the next build index.
                if (levelCount == 8 && gauntletOn)
                {
                    FindObjectOfType<GauntletManager>().SendMessage("CompleteGauntlet");
                }
                else
                {
                    if (gauntletOn)
                    {
                        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                    }
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            if (gauntletOn)
            {
                // T skips a level only in a gauntlet, recording its split before loading the next
                // scene.
                gauntletManager.FinishLevel();
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }
    }

    public void LevelComplete()
    {
        winAmount += 1;
    }

    public void FailLevel()
    {
        // Reloading the active scene resets every object in the level.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
