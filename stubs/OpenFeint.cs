// Stand-in for the OpenFeint game service: the dashboard, high scores and achievements are printed
// and kept in lists that tests can read.
using System.Collections.Generic;
using UnityEngine;

public static class OpenFeint
{
    public static int DashboardLaunches;
    // Pairs of (score, leaderboard id).
    public static readonly List<KeyValuePair<long, long>> SubmittedScores = new List<KeyValuePair<long, long>>();
    public static readonly List<long> UnlockedAchievements = new List<long>();

    public static void LaunchDashboard()
    {
        DashboardLaunches++;
        Debug.Log("OpenFeint: dashboard");
    }

    public static void SubmitHighScore(long score, long leaderboardId)
    {
        SubmittedScores.Add(new KeyValuePair<long, long>(score, leaderboardId));
        Debug.Log("OpenFeint: score " + score + " on leaderboard " + leaderboardId);
    }

    public static void UnlockAchievement(long achievementId)
    {
        UnlockedAchievements.Add(achievementId);
        Debug.Log("OpenFeint: achievement " + achievementId);
    }
}
