/*
 * Cycles the sticker editor's scale mode each time a touch ends on this button while no stickers
 * are selected. From any non-scale mode it enters uniform scaling. After that, each touch steps
 * through uniform, horizontal, vertical and back to uniform, and plays the matching sprite
 * animation.
 */
using UnityEngine;

public class ScaleButtonInputProcessor : MonoBehaviour
{
    public void OnReceivedInput(FirebrandTouch touch)
    {
        // Ignored whenever any sticker is selected, that is, when the count is not zero.
        if (touch.phase == FirebrandTouchPhase.Ended && StickerEditor.selectedStickers.Count == 0)
        {
            if (StickerEditor.CurrentMode != StickerEditorModeEnum.ScaleUniform && StickerEditor.CurrentMode != StickerEditorModeEnum.ScaleHorizontal
                                    && StickerEditor.CurrentMode != StickerEditorModeEnum.ScaleVertical)
            {
                StickerEditor.SetCurrentMode(StickerEditorModeEnum.ScaleUniform);

                gameObject.GetComponent<PackedSprite>().PlayAnim("ScaleSelected");
            }
            else if (StickerEditor.CurrentMode == StickerEditorModeEnum.ScaleUniform)
            {
                StickerEditor.SetCurrentMode(StickerEditorModeEnum.ScaleHorizontal);

                gameObject.GetComponent<PackedSprite>().PlayAnim("ScaleHorizontal");
            }
            else if (StickerEditor.CurrentMode == StickerEditorModeEnum.ScaleHorizontal)
            {
                StickerEditor.SetCurrentMode(StickerEditorModeEnum.ScaleVertical);

                gameObject.GetComponent<PackedSprite>().PlayAnim("ScaleVertical");
            }
            else if (StickerEditor.CurrentMode == StickerEditorModeEnum.ScaleVertical)
            {
                StickerEditor.SetCurrentMode(StickerEditorModeEnum.ScaleUniform);

                gameObject.GetComponent<PackedSprite>().PlayAnim("ScaleSelected");
            }

            // Runs after every branch, so the move, rotate and erase buttons always show as
            // unselected once scaling is active.
            GameObject.Find("MoveButton").GetComponent<PackedSprite>().PlayAnim("MoveUnselected");
            GameObject.Find("RotateButton").GetComponent<PackedSprite>().PlayAnim("RotateUnselected");
            GameObject.Find("EraseButton").GetComponent<PackedSprite>().PlayAnim("EraseUnselected");
        }
    }
}
