/*
 * A button action that opens the proper level-select screen as the primary screen.
 */
using UnityEngine;
public class StoryButtonInputProcessor : MonoBehaviour
{
	void ExecuteButtonAction()
	{
		GameManager.SetPrimaryGameScreen(Globals.GetProperLevelSelectScreen());
	}
}
