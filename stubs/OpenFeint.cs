// Stand-in for the OpenFeint game service: the dashboard, high scores and achievements are printed;
// dashboard launches and achievements are kept for tests to read.
using System.Collections.Generic;
using UnityEngine;

public static class OpenFeint
{
    public static int DashboardLaunches;
    public static readonly List<long> UnlockedAchievements = new List<long>();

    public static void LaunchDashboard()
    {
        DashboardLaunches++;
        Debug.Log("OpenFeint: dashboard");
    }

    public static void SubmitHighScore(long score, long leaderboardId)
    {
        Debug.Log("OpenFeint: score " + score + " on leaderboard " + leaderboardId);
    }

    public static void UnlockAchievement(long achievementId)
    {
        UnlockedAchievements.Add(achievementId);
        Debug.Log("OpenFeint: achievement " + achievementId);
    }
}
