/*
 * A button action that opens the Options screen as an overlay.
 */
using UnityEngine;
public class OptionButtonInputProcessor : MonoBehaviour
{	
	void ExecuteButtonAction()
	{
		GameManager.SetOverlayGameScreen(GameScreenEnum.Options);
	}
}
