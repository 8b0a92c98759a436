using UnityEngine;

public enum PuzzleSpriteTypeEnum
{
	TrapDoor,
	BorderClouds,
	/// <summary>
	/// Max is 2, the count of sprite types.
	/// </summary>
	Max,
	None,
}
