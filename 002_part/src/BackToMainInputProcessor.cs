/*
 * A button action that asks GameManager to remove the overlay game screens.
 */
using UnityEngine;
public class BackToMainInputProcessor : MonoBehaviour
{
	void ExecuteButtonAction()
	{
		GameManager.RemoveOverlayGameScreens();
	}	
}
