using UnityEngine;
public class GenericGoToGameStateInputProcessor : MonoBehaviour
{
	public GameScreenEnum goToThisScreen;
	
	void Start()
	{
		// Either level-select value is swapped for whichever screen applies at runtime.
		if (goToThisScreen == GameScreenEnum.LevelSelect || 
			goToThisScreen == GameScreenEnum.LockedLevelSelect)
		{
			goToThisScreen = Globals.GetProperLevelSelectScreen();
		}
	}
	
	public void ExecuteButtonAction()
	{
		// The screen only changes when stickers were added; on false the player stays here.
		if (GameManager.StickerManager.AddStickersToCollection())
		{
			GameManager.SetPrimaryGameScreen(goToThisScreen);
		}
	}
	
	// Allows GUI to set the level selection menu and have the right screen progress
	public void SetGoToScreen(GameScreenEnum _goHere)
	{
		goToThisScreen = _goHere;
	}

}
