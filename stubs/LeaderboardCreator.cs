// A small working replacement for the Leaderboard Creator package and its server: each key's entries are kept in memory for the run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dan.Main
{
    public class Entry
    {
        public string Username;
        public int Score;
    }

    public static class LeaderboardCreator
    {
        static Dictionary<string, List<Entry>> boards = new Dictionary<string, List<Entry>>();

        public static void GetLeaderboard(string publicKey, Action<Entry[]> callback)
        {
            // Callbacks run synchronously here, unlike the package's network requests.
            callback(boards.GetValueOrDefault(publicKey, new List<Entry>()).OrderBy(e => e.Score).ToArray());
        }

        public static void UploadNewEntry(string publicKey, string username, int score, Action<bool> callback)
        {
            boards.TryAdd(publicKey, new List<Entry>());
            boards[publicKey].Add(new Entry { Username = username, Score = score });
            callback(true);
        }
    }
}
