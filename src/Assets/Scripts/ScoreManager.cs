/*
 * Shows a saved best time and packs it for upload. The time goes up as an integer of hundredths,
 * and the decimal position becomes the first character of the name; Leaderboard decodes both.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class ScoreManager : MonoBehaviour
{
    public int levelCount;

    [SerializeField]
    private TextMeshProUGUI inputScore;

    [SerializeField]
    private TextMeshProUGUI inputName;

    [SerializeField]
    public bool gauntlet;

    public UnityEvent<string, int> submitScoreEvent;

    void Start()
    {
        if (gauntlet)
        {
            inputScore.text = PlayerPrefs.GetFloat("Gauntlet").ToString();
        }
        else
        {
            inputScore.text = PlayerPrefs.GetFloat("Level" + levelCount.ToString()).ToString();
        }
    }
    public void SubmitScore()
    {
        // Position of the first '.', or 3 when the text has none.
        int index = 3;
        for (int i = 0; i < inputScore.text.Length; i++)
        {
            if (inputScore.text[i] == '.')
            {
                index = i;
                break;
            }
        }
        // For example "12.345" with name "Bob" gives name "2Bob" and score 1235 after rounding to
        // two places.
        string name = index.ToString() + inputName.text;

        var time = float.Parse(inputScore.text).ToString("F2");
        string newTime = time.Replace(".", "");
        submitScoreEvent.Invoke(name, int.Parse(newTime));
    }
}
