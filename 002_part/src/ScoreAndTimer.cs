/*
 * Shows a score and time in the ScoreValue text and the optional TimeValue text. Arriving from a
 * puzzle, it shows the finished puzzle's values; on the level-select screen, it shows the selected
 * level's best Story-mode values, re-read every frame.
 */
using UnityEngine;


public class ScoreAndTimer : MonoBehaviour
{
	
	//can either be from puzzle or lvlselect
	LevelSelectInformation LevelSelectBackground;

	int score = 0;
	string time;
	
	void Start () 
	{
		// Other routes leave score at 0 and time unset.
		if (GameManager.CurrentGameScreen == GameScreenEnum.PuzzleComplete && GameManager.LastGameScreen == GameScreenEnum.Puzzle)
		{
			score = Puzzle.GameScore;
			time = Puzzle.GameTimer.GetHumanReadableTime();	
		}
		
		SetTimeAndScore();
	}
	
	void Update()
	{
		if (GameManager.CurrentGameScreen == Globals.GetProperLevelSelectScreen())
		{
			LevelSelectBackground = GameObject.Find("LevelSelectBackground").GetComponent<LevelSelectInformation>();
			
			float savedTime = GameSaveManager.WhatIsTheBestTime(LevelSelectBackground.level, GamePuzzleModeEnum.Story);
			score = GameSaveManager.WhatIsHighestScore(LevelSelectBackground.level, GamePuzzleModeEnum.Story);
			
		
			// The cast applies before dividing, so 125.7 seconds gives 2 minutes and 5 seconds,
			// shown as 2:05.
			int minSaveTime = ( (int) savedTime / 60);
			int secSaveTime = ( (int) savedTime % 60);
			time = minSaveTime + ":" + secSaveTime.ToString("00");
			
			SetTimeAndScore();
		}
	}
	
	void SetTimeAndScore()
	{
		GameObject scoreValue = GameObject.Find("ScoreValue");
		scoreValue.GetComponent<Firebrand3dText>().SetNonLocalizableText(LocalizationManager.FormatNumber(score));
		
		if (GameObject.Find("TimeValue") != null)
		{
			GameObject.Find("TimeValue").GetComponent<Firebrand3dText>().SetNonLocalizableText(time);
		}
	}
}
