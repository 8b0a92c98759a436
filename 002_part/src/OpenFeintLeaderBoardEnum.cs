/// <summary>
/// Names fourteen leaderboards: six story level high scores plus a cumulative score, then six
/// puzzle level best times plus a cumulative time; Max equals 14.
/// </summary>
public enum OpenFeintLeaderBoardEnum
{
	StoryHighScoreLevel1,
	StoryHighScoreLevel2,
	StoryHighScoreLevel3,
	StoryHighScoreLevel4,
	StoryHighScoreLevel5,
	StoryHighScoreLevel6,
	StoryCummHighScore,
	PuzzleBestTimeLevel1,
	PuzzleBestTimeLevel2,
	PuzzleBestTimeLevel3,
	PuzzleBestTimeLevel4,
	PuzzleBestTimeLevel5,
	PuzzleBestTimeLevel6,
	PuzzleCummBestTime,
	Max,
	None,
}
