using UnityEngine;
public class DetailsMenuInputProcessor : MonoBehaviour
{		
	public void Start()
	{
		if (GameManager.CurrentGameScreen ==
				Globals.GetProperLevelSelectScreen())
		{
			gameObject.GetComponent<PackedSprite>().PlayAnim("LevelSelect");
		}
	}
	
	public void OnReceivedInput(FirebrandTouch touch)
	{
		if (touch.phase == FirebrandTouchPhase.Ended)
		{
			// From level select this only closes the overlay and does not touch stickers.
			if (GameManager.CurrentGameScreen ==
				Globals.GetProperLevelSelectScreen())
			{
				GameManager.RemoveOverlayGameScreens();
			}
			else
			{
				// Unpaused before closing the overlay so the game does not stay frozen.
				PauseManager.SetPaused(false);
				GameManager.RemoveOverlayGameScreens();
				
				// Not actually adding the stickers unless player indicates that they want them
				// This operation will also mark sticker manager as completely done with this puzzle
				if (GameManager.StickerManager.AddStickersToCollection())
				{
					GameManager.SetPrimaryGameScreen(GameScreenEnum.MainMenu);
				}
			}
		}
	}
}
