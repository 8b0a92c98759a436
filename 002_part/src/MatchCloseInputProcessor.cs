/*
 * Closes the match-help window. A press runs every ITweenBuddy on this object, and CloseThisWindow
 * broadcasts OnMatchHelpClose to the GUI parent, tolerating objects with no handler.
 */
using UnityEngine;
public class MatchCloseInputProcessor : MonoBehaviour
{
	public void CloseThisWindow()
	{
		GameManager.GetGameStageParentObject(
			GameStageParentObjectEnum.GuiParentObject)
			.BroadcastMessage("OnMatchHelpClose", SendMessageOptions.DontRequireReceiver);
	}
	
	public void ExecuteButtonAction()
	{
		CallITweens();
	}
	
	void CallITweens()
	{
		ITweenBuddy[] tweens = GetComponents<ITweenBuddy>();
		foreach (ITweenBuddy tween in tweens)
		{
			tween.CallITweenFunction();
		}
	}
}
