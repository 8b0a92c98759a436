/*
 * Names seven sticker editing modes; with no Max member here, None equals 7.
 */
using UnityEngine;

public enum StickerEditorModeEnum
{
	Move,
	ScaleUniform,
	ScaleVertical,
	ScaleHorizontal,
	Rotate,
	Sorting,
	Erase,
	None,
}
