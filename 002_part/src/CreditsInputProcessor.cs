/*
 * A button action that opens the Credits screen as an overlay.
 */
using UnityEngine;
public class CreditsInputProcessor : MonoBehaviour
{
	void ExecuteButtonAction()
	{
		GameManager.SetOverlayGameScreen(GameScreenEnum.Credits);
	}	
}
