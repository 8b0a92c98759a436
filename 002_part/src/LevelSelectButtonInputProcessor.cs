/*
 * Unpauses, stops all audio and the puzzle tick, clears overlays, then opens the level select
 * screen chosen by Globals.
 */
using UnityEngine;

public class LevelSelectButtonInputProcessor : MonoBehaviour {
	public void ExecuteButtonAction() {
		PauseManager.SetPaused(false);
		
		AudioManager.StopAllAudio();
		Puzzle.StopTick();
		
		GameManager.RemoveOverlayGameScreens();
		GameManager.SetPrimaryGameScreen(Globals.GetProperLevelSelectScreen());
	}
}
