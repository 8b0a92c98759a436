/*
 * Names two puzzle modes; Max equals 2, their count, and None follows.
 */
using UnityEngine;

public enum GamePuzzleModeEnum
{
	Story,
	Classic,
	Max,
	None,
}
