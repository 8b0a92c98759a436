/*
 * Debug-only button that unlocks the full game. This includes level unlocks for both puzzle modes,
 * all Story levels, sticker values 0 to 35 and the sticker book. It then shows the editor button.
 * It acts at most once per instance, on a touch end.
 */
using UnityEngine;

public class GodModeButtonInputProcessor : MonoBehaviour 
{
    bool GodMode = false;

    public GameObject editorButton;

    public void Awake()
    {
        // In non-debug builds the button and its children are deactivated as soon as they load.
        gameObject.SetActiveRecursively(Debug.isDebugBuild);
    }

    public void OnReceivedInput(FirebrandTouch touch)
    {
        // Skipped once GodMode is set, or when the unlocked sticker count is exactly 35.
        if (touch.phase == FirebrandTouchPhase.Ended && 
            !GodMode && 
            GameSaveManager.WhatStickersAreUnlocked().Count != 35)
        {
            GameSaveManager.UnlockFullGame();
         
            GameSaveManager.NewLevelUnlocked(10, GamePuzzleModeEnum.Classic);
            GameSaveManager.NewLevelUnlocked(10, GamePuzzleModeEnum.Story);
            GameSaveManager.SetAllLevelsUnlocked(GamePuzzleModeEnum.Story);          

            // Casts each integer from 0 to 35 to StickerEnum and unlocks it in Story mode.
            for (int i = 0; i < 36; ++i)
            {
                StickerEnum st = (StickerEnum)i;
                GameSaveManager.NewStickerUnlocked(st, GamePuzzleModeEnum.Story);
            }
            GameSaveManager.StickerbookEnabled();
            editorButton.SetActiveRecursively(true);
            GodMode = true;
        }
    }
}
