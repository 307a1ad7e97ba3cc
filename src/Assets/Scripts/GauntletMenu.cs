/*
 * Fills the results screen from the GauntletManager that survived the run. Each label keeps its
 * scene-set text and gets the matching split appended, and the final label gets the whole run
 * time; LoadMenu leaves for scene 0.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class GauntletMenu : MonoBehaviour
{
    GauntletManager gauntletManager;

    public TextMeshProUGUI level1Data;
    public TextMeshProUGUI level2Data;
    public TextMeshProUGUI level3Data;
    public TextMeshProUGUI level4Data;
    public TextMeshProUGUI level5Data;
    public TextMeshProUGUI level6Data;
    public TextMeshProUGUI level7Data;
    public TextMeshProUGUI level8Data;
    public TextMeshProUGUI finalData;
     
    // Start is called before the first frame update
    void Start()
    {
        // Needs a GauntletManager carried over from a run; if none exists, the first read in
        // UpdateData throws.
        gauntletManager = FindObjectOfType<GauntletManager>();

        UpdateData();
    }

    void UpdateData()
    {
        // Appending means the text set on the label in the scene acts as a caption in front of the
        // number.
        level1Data.text = level1Data.text + gauntletManager.level1Time.ToString();
        level2Data.text = level2Data.text + gauntletManager.level2Time.ToString();
        level3Data.text = level3Data.text + gauntletManager.level3Time.ToString();
        level4Data.text = level4Data.text + gauntletManager.level4Time.ToString();
        level5Data.text = level5Data.text + gauntletManager.level5Time.ToString();
        level6Data.text = level6Data.text + gauntletManager.level6Time.ToString();
        level7Data.text = level7Data.text + gauntletManager.level7Time.ToString();
        level8Data.text = level8Data.text + gauntletManager.level8Time.ToString();
        finalData.text = finalData.text + gauntletManager.gauntletTimer.ToString();
    }

    public void LoadMenu()
    {
        // The manager was marked to survive loads, so it is destroyed here, or its timer and
        // splits would follow into the menu.
        Destroy(gauntletManager.gameObject);
        SceneManager.LoadScene(0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
