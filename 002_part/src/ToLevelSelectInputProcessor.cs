using UnityEngine;
public class ToLevelSelectInputProcessor : MonoBehaviour
{
	public void Start()
	{
		if (GameManager.CurrentGameScreen ==
			Globals.GetProperLevelSelectScreen())
		{
			gameObject.GetComponent<PackedSprite>().PlayAnim("Play");
		}
	}
	
	public void OnReceivedInput(FirebrandTouch touch)
	{
		if (touch.phase == FirebrandTouchPhase.Ended)
		{
			if (GameManager.CurrentGameScreen ==
				Globals.GetProperLevelSelectScreen())
			{
				// From level select this starts the selected level directly, without touching
				// stickers.
				GameManager.SetPrimaryGameScreen(GameScreenEnum.Puzzle, false, new object[] {
					GameObject.Find("LevelSelectBackground")
					.GetComponent<LevelSelectInformation>()
					.level, false, GamePuzzleModeEnum.Story });
			}
			else
			{
				// Not actually adding the stickers unless player indicates that they want them
				// This operation will also mark sticker manager as completely done with this puzzle
				if (GameManager.StickerManager.AddStickersToCollection())
				{
					GameManager.SetPrimaryGameScreen(Globals.GetProperLevelSelectScreen());	
				}
			}
		}
	}
}
