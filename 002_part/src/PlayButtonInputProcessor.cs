/*
 * Starts a puzzle for the level selected on LevelSelectBackground. The button's GameObject name
 * picks the mode: "PlayButton" means Story and any other name means Classic. The screen gets the
 * level, whether saved puzzle data exists for that mode, and the mode itself.
 */
using UnityEngine;

public class PlayButtonInputProcessor : MonoBehaviour {

    LevelSelectInformation LevelSelectBackground;

    public void Start()
    {
        LevelSelectBackground = GameObject.Find("LevelSelectBackground").GetComponent<LevelSelectInformation>();
    }

    public void ExecuteButtonAction()
    {
        if (gameObject.name == "PlayButton")
        {
            // The arguments are passed in this order: level, saved-data flag, mode.
            GameManager.SetPrimaryGameScreen(GameScreenEnum.Puzzle, false, new object[] { LevelSelectBackground.level, GameSaveManager.IsTherePuzzleDataSaved(GamePuzzleModeEnum.Story), GamePuzzleModeEnum.Story });
        }
        else
        {
            GameManager.SetPrimaryGameScreen(GameScreenEnum.Puzzle, false, new object[] { LevelSelectBackground.level, GameSaveManager.IsTherePuzzleDataSaved(GamePuzzleModeEnum.Classic), GamePuzzleModeEnum.Classic });
        }



    }
}
