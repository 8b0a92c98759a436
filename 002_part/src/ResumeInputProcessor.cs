/*
 * Unpauses, resumes the game timer, closes overlays, and broadcasts MenuIsClosed so the menu
 * button accepts presses again.
 */
using UnityEngine;

public class ResumeInputProcessor : MonoBehaviour {
	public void ExecuteButtonAction() {
		PauseManager.SetPaused(false);
		Puzzle.GameTimer.ResumeTimer();
		
		GameManager.RemoveOverlayGameScreens();
		GameManager.GetGameStageParentObject(GameStageParentObjectEnum.GuiParentObject).BroadcastMessage("MenuIsClosed", SendMessageOptions.DontRequireReceiver);
	}
}
