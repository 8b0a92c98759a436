/*
 * Restarts the level by unpausing, stopping audio and the tick, closing overlays, and reloading
 * the puzzle screen with the current level and mode.
 */
using UnityEngine;

public class RestartInputProcessor : MonoBehaviour {
	public void ExecuteButtonAction() {
		PauseManager.SetPaused(false);

		AudioManager.StopAllAudio();
		Puzzle.StopTick();
		
		GameManager.RemoveOverlayGameScreens();
		GameManager.SetPrimaryGameScreen(GameScreenEnum.Puzzle, false, new object[] {GameManager.CurrentGameLevel, false, GameManager.CurrentGameMode});
	}
}
