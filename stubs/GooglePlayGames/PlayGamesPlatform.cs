// Stand-in for the games service's client (sign-in, leaderboards and achievements): the service is
// not rebuilt. It keeps in memory what is posted, unlocked and incremented while signed in, refuses
// them otherwise, and prints its leaderboard and achievements screens as lines.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();

        /// <summary>What the player answers the next sign-in; the start's "signin no" sets it.</summary>
        public bool nextAnswer = true;
        public bool signedIn;
        /// <summary>The best score posted to each leaderboard.</summary>
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public readonly HashSet<string> unlocked = new HashSet<string>();
        /// <summary>The steps of each incremental achievement.</summary>
        public readonly Dictionary<string, int> steps = new Dictionary<string, int>();

        public void Authenticate(Action<bool> callback)
        {
            signedIn = nextAnswer;
            nextAnswer = true;
            callback(signedIn);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn && (!scores.TryGetValue(board, out long best) || score > best))
                scores[board] = score;
            callback(signedIn);
        }

        public void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            if (signedIn && progress >= 100)
                unlocked.Add(achievement);
            callback(signedIn);
        }

        public void IncrementAchievement(string achievement, int count, Action<bool> callback)
        {
            if (signedIn)
                steps[achievement] = (steps.TryGetValue(achievement, out int done) ? done : 0) + count;
            callback(signedIn);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine("[leaderboard " + board + "] " + (scores.TryGetValue(board, out long best) ? best.ToString() : "no score"));

        public void ShowAchievementsUI()
        {
            Console.WriteLine("[achievements] " + unlocked.Count + " unlocked");
            foreach (string achievement in unlocked)
                Console.WriteLine("[achievements] " + achievement + ": unlocked");
            foreach (KeyValuePair<string, int> achievement in steps)
                Console.WriteLine("[achievements] " + achievement.Key + ": " + achievement.Value + " steps");
        }
    }
}
