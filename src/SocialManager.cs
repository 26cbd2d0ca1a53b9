using UnityEngine;

/// <summary>
/// The leaderboard: reports best scores and opens the board.
/// </summary>
public class SocialManager : MonoBehaviour
{
    string leaderboardId;

    public void Initialize(ConfigurationData configurationData)
    {
        leaderboardId = configurationData.leaderboardId;
    }

    public void ReportBestscore(int score)
    {
        Leaderboards.Leaderboard.ReportScore(leaderboardId, score);
    }

    public void ShowLeaderBoard()
    {
        Leaderboards.Leaderboard.Show(leaderboardId);
    }
}
