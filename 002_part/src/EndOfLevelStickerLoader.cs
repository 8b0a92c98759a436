/*
 * Sets up the end-of-level sticker screen: music fades in over two seconds, stickers are built for
 * the level chosen on the level-select screen or otherwise for a level computed from save data,
 * and PickTwo_Text is cached so other code can hide or show it.
 */
using UnityEngine;
public class EndOfLevelStickerLoader : MonoBehaviour
{	GameObject pickTwoText;
	
	void Start () 
	{
		StartCoroutine(AudioManager.FadeMusic(AudioManager.FadeEnum.Fade_In, 2f));
		pickTwoText = GameObject.Find("PickTwo_Text");
		if (GameManager.CurrentGameScreen == Globals.GetProperLevelSelectScreen())
		{
			GameManager.StickerManager.CreateStickers(GameObject
				.Find("LevelSelectBackground")
				.GetComponent<LevelSelectInformation>()
				.level);
		}
		else
		{
			// For example, current level 3 and 5 from DoWeHaveStickersWaiting give stickers for
			// level 5.
			int levelMax = Mathf.Max(Puzzle.CurrentLevel, GameSaveManager.DoWeHaveStickersWaiting());
			GameManager.StickerManager.CreateStickers(levelMax);
		}
		if (Puzzle.CurrentLevel == 8)
		{
			GameSaveManager.NewLevelUnlocked(6, GamePuzzleModeEnum.Story);
			GameSaveManager.NewLevelUnlocked(6, GamePuzzleModeEnum.Classic);
			if (!GameSaveManager.AreAllLevelsUnlocked(GamePuzzleModeEnum.Story))
			{
				GameSaveManager.SetAllLevelsUnlocked(GamePuzzleModeEnum.Story);
			}
		}
	}
	
	//If the player selects or forfeits, then set that stickers are waiting for later selection until they play other levels
	void PerformClosingOperations()
	{
		GameSaveManager.SetStickersWaitingOnLevel();
	}
	
	public void RemovePickTwoText()
	{
		pickTwoText.SetActiveRecursively(false);
	}
	
	public void AddPickTwoText()
	{
		pickTwoText.SetActiveRecursively(true);
	}
}
