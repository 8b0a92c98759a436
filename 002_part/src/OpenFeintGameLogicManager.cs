/*
 * Forwards dashboard, high-score and achievement calls to the OpenFeint class only on the iPhone
 * player, turning enum values into numeric ids by array index; elsewhere each call does nothing.
 */
using UnityEngine;

public static class OpenFeintGameLogicManager
{
	private static readonly bool isSupportedPlatform = Application.platform == RuntimePlatform.IPhonePlayer;
	
	// The 14 leaderboard ids.
	// These are the levels 16 - 29.
	private static readonly long[] leaderboardIds = { 1006557L, 1006567L, 1006577L, 1006587L, 1006597L, 1006607L, 1006617L, 1006627L, 1006637L, 1006647L, 1006657L, 1006667L, 1006677L, 1006687L };
	
	// The 17 achievement ids.
	// These are the levels 16 - 32.
	private static readonly long[] achievementIds = { 1398522L, 1398542L, 1398532L, 1398492L, 1398512L, 1398502L, 1398472L, 1398452L, 1398442L, 1398482L, 1398382L, 1398392L, 1398402L, 1398412L, 1398422L, 1398432L, 1398462L };
	
	
	public static void LaunchDashboard()
	{
		if (isSupportedPlatform) {
			OpenFeint.LaunchDashboard();
		}
	}
	
	public static void SubmitHighScore(long score, OpenFeintLeaderBoardEnum leaderboard)
	{
		if (isSupportedPlatform) {
			// The enum's integer value is the array index, so it must lie from 0 to 13 here and
			// from 0 to 16 for achievements.
			OpenFeint.SubmitHighScore(score, leaderboardIds[(int)leaderboard]);
		}
	}
	
	public static void UnlockAchievement(OpenFeintAchievementEnum achievement)
	{
		if (isSupportedPlatform) {
			OpenFeint.UnlockAchievement(achievementIds[(int)achievement]);
		}
	}
}
