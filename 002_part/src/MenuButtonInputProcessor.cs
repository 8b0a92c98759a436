/*
 * Opens the mid-game pause overlay and pauses the game timer. Further presses are ignored until
 * MenuIsClosed runs, and presses after the game is won or over are ignored too.
 */
using UnityEngine;

public class MenuButtonInputProcessor : MonoBehaviour {
	private bool isMenuClosed;
    
	void Start() {
		isMenuClosed = true;
	}
	
	public void ExecuteButtonAction() {
		if(!Puzzle.IsGameWonOrOver() && isMenuClosed) {
			isMenuClosed = false;
			PauseManager.SetPaused(false, true, true);
			Puzzle.GameTimer.PauseTimer();
			GameManager.SetOverlayGameScreen(GameScreenEnum.MidGamePause);
		}
	}
	
	public void MenuIsClosed() {
		isMenuClosed = true;
	}
}
