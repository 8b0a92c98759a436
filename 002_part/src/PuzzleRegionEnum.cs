/*
 * Names three puzzle regions; Max equals 3, their count, then None.
 */
using UnityEngine;

public enum PuzzleRegionEnum
{
	HoldingPen,
	LaunchArea,
	Playfield,
	Max,
	None,
}
