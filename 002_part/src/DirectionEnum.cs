using UnityEngine;

public enum DirectionEnum
{
	Up,
	Down,
	Left,
	Right,
	/// <summary>
	/// Max equals the count of real directions, 4, so new directions go above it.
	/// </summary>
	Max,
	None,
}
