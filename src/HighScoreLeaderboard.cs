// High score leaderboard of Google Play Games

using UnityEngine;
using GooglePlayGames;

[System.Serializable]
public class HighScoreLeaderboard : MonoBehaviour
{
    public const string HighScoreId = "leaderboard_high_score";

    public void PostHighScore(int highScore)
    {
        PlayGamesPlatform.Instance.ReportScore(highScore, HighScoreId, (bool success) =>
        {
            // GameController posts again only a high score above the one stored here.
            if (success)
                PlayerPrefs.SetInt("GoogleHighScore", highScore);
        });
    }

    public void ShowHighScoreLeaderboard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(HighScoreId);
    }
}
