/*
 * Any touch that ends on this object switches the game to the main menu screen.
 */
using UnityEngine;

public class TitleScreenInputProcessor : MonoBehaviour {	
	
	public void OnReceivedInput(FirebrandTouch touch)
    {
		if(touch.phase == FirebrandTouchPhase.Ended) {
			GameManager.SetPrimaryGameScreen(GameScreenEnum.MainMenu);			
		}		
	}
}
