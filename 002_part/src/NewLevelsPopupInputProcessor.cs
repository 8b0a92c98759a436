/*
 * When a touch ends, tells the GUI parent tree that the bonus-level popup closed, then removes the
 * overlay screens.
 */
using UnityEngine;
public class NewLevelsPopupInputProcessor : MonoBehaviour
{
	public void OnReceivedInput(FirebrandTouch touch)
	{
		if (touch.phase == FirebrandTouchPhase.Ended)
		{
			GameManager.GetGameStageParentObject(
				GameStageParentObjectEnum.GuiParentObject)
				.BroadcastMessage("OnBonusLevelPopupClosed");
			GameManager.RemoveOverlayGameScreens();
		}
	}	
}
