/*
 * Returns to the main menu after unpausing and closing overlays. Audio is stopped only when
 * leaving from the puzzle screen.
 */
using UnityEngine;

public class MainInputProcessor : MonoBehaviour {
	public void ExecuteButtonAction() {	
		PauseManager.SetPaused(false);
		if(GameManager.CurrentGameScreen == GameScreenEnum.Puzzle) {
			AudioManager.StopAllAudio();	
		}
		GameManager.RemoveOverlayGameScreens();
		Puzzle.StopTick();
		GameManager.SetPrimaryGameScreen(GameScreenEnum.MainMenu);
	}
}
