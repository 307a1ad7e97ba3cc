/*
 * Downloads the entries for leaderboardKey and fills paired name and score labels. It decodes the
 * digit-prefixed names and integer scores that ScoreManager builds; SetLeaderboardEntry uploads
 * one entry and then refreshes.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Leaderboard : MonoBehaviour
{
    [SerializeField]
    private List<TextMeshProUGUI> names;

    [SerializeField]
    private List<TextMeshProUGUI> scores;

    [SerializeField]
    private string leaderboardKey;

    // Start is called before the first frame update
    void Start()
    {
        GetLeaderboard();
    }

    public void GetLeaderboard()
    {
        Dan.Main.LeaderboardCreator.GetLeaderboard(leaderboardKey, ((msg) =>
        {
            Debug.Log("Download Scores");
            // Fills only as many rows as both the result and the label list allow.
            int loopLength = (msg.Length < names.Count) ? msg.Length : names.Count;
            for (int i = 0; i < loopLength; i++)
            {
                // The first character holds the decimal position, so "2Bob" shows as "Bob" and
                // score 1235 becomes "12.35"; a non-digit first character makes int.Parse throw.
                names[i].text = msg[i].Username.Substring(1,  msg[i].Username.Length - 1);

                var place = msg[i].Username[0];

                string placement = place.ToString();
                int numPlacement = int.Parse(placement);

                print(placement);

                scores[i].text = msg[i].Score.ToString().Insert(numPlacement, ".");
        }
        }));
    }

    public void SetLeaderboardEntry(string username, int score)
    {
        Dan.Main.LeaderboardCreator.UploadNewEntry(leaderboardKey, username, score, ((msg) =>
        {
            username = username.Substring(0, 4);
            // Refreshes the labels once the upload callback runs.
            GetLeaderboard();
        })) ;
    }
}
