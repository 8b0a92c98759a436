/*
 * Fades the music out over three seconds. After one more second it submits a result to the
 * leaderboard for the current mode and level.
 */
using UnityEngine;
using System.Collections;

public class YouWinGUI : MonoBehaviour {	
	//
	//Mono Methods
	//
	void Start() {
		StartCoroutine(AudioManager.FadeMusic(AudioManager.FadeEnum.Fade_Out, 3f));
		StartCoroutine(OpenFeintSubmitHighScore());
	}
	
	#region Coroutine Methods
	private IEnumerator OpenFeintSubmitHighScore() {
		// Runs alongside the music fade, so the submission begins before the fade has finished.
		yield return new WaitForSeconds(1f);
		
		OpenFeintLeaderBoardEnum leaderBoardToUse = OpenFeintLeaderBoardEnum.None;
		
		// Only Story and Classic are handled. In any other mode nothing is submitted.
		if(GameManager.CurrentGameMode == GamePuzzleModeEnum.Story) {
			switch(GameManager.CurrentGameLevel) {
				case 1: {
					leaderBoardToUse = OpenFeintLeaderBoardEnum.StoryHighScoreLevel1;
					break;
				}
				case 2: {
					leaderBoardToUse = OpenFeintLeaderBoardEnum.StoryHighScoreLevel2;
					break;
				}
				case 3: {
					leaderBoardToUse = OpenFeintLeaderBoardEnum.StoryHighScoreLevel3;
					break;
				}
				case 4: {
					leaderBoardToUse = OpenFeintLeaderBoardEnum.StoryHighScoreLevel4;
					break;
				}
				case 5: {
					leaderBoardToUse = OpenFeintLeaderBoardEnum.StoryHighScoreLevel5;
					break;
				}
				case 6: {
					leaderBoardToUse = OpenFeintLeaderBoardEnum.StoryHighScoreLevel6;
					break;
				}
			}
			
			// Levels outside 1 to 6 leave the board at None and submit nothing.
			if(leaderBoardToUse != OpenFeintLeaderBoardEnum.None) {
				OpenFeintGameLogicManager.SubmitHighScore(Puzzle.GameScore, leaderBoardToUse);
			}
		}
		else if(GameManager.CurrentGameMode == GamePuzzleModeEnum.Classic) {
			switch(GameManager.CurrentGameLevel) {
				case 1: {
					leaderBoardToUse = OpenFeintLeaderBoardEnum.PuzzleBestTimeLevel1;
					break;
				}
				case 2: {
					leaderBoardToUse = OpenFeintLeaderBoardEnum.PuzzleBestTimeLevel2;
					break;
				}
				case 3: {
					leaderBoardToUse = OpenFeintLeaderBoardEnum.PuzzleBestTimeLevel3;
					break;
				}
				case 4: {
					leaderBoardToUse = OpenFeintLeaderBoardEnum.PuzzleBestTimeLevel4;
					break;
				}
				case 5: {
					leaderBoardToUse = OpenFeintLeaderBoardEnum.PuzzleBestTimeLevel5;
					break;
				}
				case 6: {
					leaderBoardToUse = OpenFeintLeaderBoardEnum.PuzzleBestTimeLevel6;
					break;
				}
			}
			
			if(leaderBoardToUse != OpenFeintLeaderBoardEnum.None) {
				// Classic mode submits time instead of score, multiplied by 1000 and truncated to
				// a long, so 42.5 becomes 42500.
				OpenFeintGameLogicManager.SubmitHighScore(((long)(Puzzle.GameTimer.CurrentTime * 1000f)), leaderBoardToUse);
			}
		}
	}
	#endregion
}
