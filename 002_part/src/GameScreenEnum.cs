using UnityEngine;

public enum GameScreenEnum
{
	Title,
	MainMenu,
	Options,
	LevelSelect,
	Puzzle,
	StickerBook,
	MidGamePause,
	PuzzleComplete,
	YouWin,
	Credits,
	ShadowOverlay,
	GameOverMenu,
	Loading,
	PuzzleDetails,
	UnlockedLevelsPopup,
	EndStoryPresentation,
	MatchHelp,
	LockedLevelSelect,
	/// <summary>
	/// New screens go before Max so that Max stays equal to the screen count, 18.
	/// </summary>
	Max,
	None,
}
