/*
 * Opens the sticker book screen when the button action runs, and deactivates this object and its
 * children when game data is cleared.
 */
using UnityEngine;

public class EditorButtonInputProcessor : MonoBehaviour
{
    void ExecuteButtonAction()
    {
        GameManager.SetPrimaryGameScreen(GameScreenEnum.StickerBook);
    }

    public void OnGameDataCleared()
    {
        gameObject.SetActiveRecursively(false);
    }
}
