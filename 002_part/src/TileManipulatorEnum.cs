/*
 * Names three kinds of tile manipulator; Max equals 3, then None.
 */
using UnityEngine;

public enum TileManipulatorEnum
{
	Human,
	SpecialTile,
	Launcher,
	Max,
	None,
}
