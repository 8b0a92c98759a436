/*
 * Names three stage parent objects; Max equals 3, their count, then None.
 */
using UnityEngine;

public enum GameStageParentObjectEnum
{
	GuiParentObject,
	GuiOverlayParentObject,
	PuzzleParentObject,
	Max,
	None
}
