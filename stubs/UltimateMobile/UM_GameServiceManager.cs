// Stand-in for the ads, billing and leaderboard plug-in's game services (UM_GameServiceManager): no
// sign-in or leaderboard server is reached. It keeps the best submitted score per leaderboard while
// the scene is loaded, and prints a shown leaderboard.
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
    public static Action OnPlayerConnected;
    public static Action OnPlayerDisconnected;
    public static Action<UM_LeaderboardResult> ActionScoreSubmitted;
    public static Action<UM_LeaderboardResult> ActionScoresListLoaded;

    private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

    public static UM_GameServiceManager Instance
    {
        get { return instance; }
    }

    public void Connect()
    {
        AnswerLater(() =>
        {
            if (OnPlayerConnected != null)
                OnPlayerConnected();
        });
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        long best;
        if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
            bestScores[leaderboardId] = score;

        AnswerLater(() =>
        {
            if (ActionScoreSubmitted != null)
                ActionScoreSubmitted(new UM_LeaderboardResult { IsSucceeded = true });
        });
    }

    public void ShowLeaderBoardUI(string leaderboardId)
    {
        long best;
        Debug.Log("Leaderboard " + leaderboardId + ": " +
                  (bestScores.TryGetValue(leaderboardId, out best) ? "best score " + best : "no score yet"));
    }
}
