/*
 * Times a run through levels 1 to 8 that survives scene loads. It splits the running total into
 * per-level times and saves the best full run. CreateGauntlet starts the run, and LevelController
 * calls FinishLevel as each level is won or skipped. Level 8 ends the run through
 * CompleteGauntlet, and GauntletMenu then reads the stored times.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GauntletManager : MonoBehaviour
{
    public bool timerOn;
    public float gauntletTimer;
    /// <summary>
    /// Set by the first instance to start; later instances leave it unchanged.
    /// </summary>
    public static GauntletManager instance;

    public float level1Time;
    public float level2Time;
    public float level3Time;
    public float level4Time;
    public float level5Time;
    public float level6Time;
    public float level7Time;
    public float level8Time;

    public int currentLevel;
    // Start is called before the first frame update
    void Start()
    {
        currentLevel = 1;

        if (instance == null)
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (timerOn)
        {
            // Cumulative seconds across all levels, including time spent loading scenes between
            // them.
            gauntletTimer += Time.deltaTime;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Destroy(gameObject);
        }
    }

    public void CreateGauntlet()
    {
        // Keeps this object alive when scene 1 replaces the menu, so the timer and splits carry
        // across levels.
        DontDestroyOnLoad(gameObject);
        SceneManager.LoadSceneAsync(1);
        timerOn = true;
    }

    public void FinishLevel()
    {
        // Each split is the total minus the earlier splits, so totals of 20, 45 and 60 seconds
        // give splits of 20, 25 and 15.
        if (currentLevel == 1)
        {
            level1Time = gauntletTimer;
        }
        if (currentLevel == 2)
        {
            level2Time = gauntletTimer - level1Time;
        }
        if (currentLevel == 3)
        {
            level3Time = gauntletTimer - (level1Time + level2Time);
        }
        if (currentLevel == 4)
        {
            level4Time = gauntletTimer - (level1Time + level2Time + level3Time);
        }
        if (currentLevel == 5)
        {
            level5Time = gauntletTimer - (level1Time + level2Time + level3Time + level4Time);
        }
        if (currentLevel == 6)
        {
            level6Time = gauntletTimer - (level1Time + level2Time + level3Time + level4Time + level5Time);
        }
        if (currentLevel == 7)
        {
            level7Time = gauntletTimer - (level1Time + level2Time + level3Time + level4Time + level5Time + level6Time);
        }
        if (currentLevel == 8)
        {
            level8Time = gauntletTimer - (level1Time + level2Time + level3Time + level4Time + level5Time + level6Time + level7Time);
            CompleteGauntlet();
        }

        currentLevel++;
    }

    public void CompleteGauntlet()
    {
        print("GauntletFinished");
        timerOn = false;
        SceneManager.LoadScene(9);

        // GetFloat yields 0 when no run has been saved, so 0 means no record and the finished time
        // is stored.
        float gauntletHighscore = PlayerPrefs.GetFloat("Gauntlet");

        if (gauntletHighscore == 0)
        {
            PlayerPrefs.SetFloat("Gauntlet", gauntletTimer);
        }
        else
        {
            if (gauntletTimer < gauntletHighscore)
            {
                PlayerPrefs.SetFloat("Gauntlet", gauntletTimer);
            }
        }
    }
}
