/*
 * Main menu level select: buttons load levels 1 to 8 by build index. Labels show the best times
 * saved by LevelController and GauntletManager, or 0 where nothing has been saved yet.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public TextMeshProUGUI level1Best;
    public TextMeshProUGUI level2Best;
    public TextMeshProUGUI level3Best;
    public TextMeshProUGUI level4Best;
    public TextMeshProUGUI level5Best;
    public TextMeshProUGUI level6Best;
    public TextMeshProUGUI level7Best;
    public TextMeshProUGUI level8Best;
    public TextMeshProUGUI gauntletBest;

    // Start is called before the first frame update
    void Start()
    {
        LoadData();
    }

    /// <summary>
    /// Level N is build index N, which matches LevelController loading buildIndex + 1 as the next
    /// level.
    /// </summary>
    public void LoadOne()
    {
        SceneManager.LoadSceneAsync(1);
    }
    public void LoadTwo()
    {
        SceneManager.LoadSceneAsync(2);
    }
    public void LoadThree()
    {
        SceneManager.LoadSceneAsync(3);
    }
    public void LoadFour()
    {
        SceneManager.LoadSceneAsync(4);
    }
    public void LoadFive()
    {
        SceneManager.LoadSceneAsync(5);
    }
    public void LoadSix()
    {
        SceneManager.LoadSceneAsync(6);
    }
    public void LoadSeven()
    {
        SceneManager.LoadSceneAsync(7);
    }
    public void LoadEight()
    {
        SceneManager.LoadSceneAsync(8);
    }

    public void LoadData()
    {
        // GetFloat returns 0 for a missing key, so unplayed levels show 0.
        level1Best.text = PlayerPrefs.GetFloat("Level1").ToString();
        level2Best.text = PlayerPrefs.GetFloat("Level2").ToString();
        level3Best.text = PlayerPrefs.GetFloat("Level3").ToString();
        level4Best.text = PlayerPrefs.GetFloat("Level4").ToString();
        level5Best.text = PlayerPrefs.GetFloat("Level5").ToString();
        level6Best.text = PlayerPrefs.GetFloat("Level6").ToString();
        level7Best.text = PlayerPrefs.GetFloat("Level7").ToString();
        level8Best.text = PlayerPrefs.GetFloat("Level8").ToString();
        gauntletBest.text = PlayerPrefs.GetFloat("Gauntlet").ToString();
    }

    public void ResetScore()
    {
        // DeleteAll also clears the saved FOV, which PlayerControls then resets to 45 because the
        // stored value reads below 30; the labels are reloaded to show zeros.
        PlayerPrefs.DeleteAll();
        LoadData();
    }
}
