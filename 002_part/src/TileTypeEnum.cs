using UnityEngine;

public enum TileTypeEnum
{
	Picture,
	Hazard,
	Special,
	/// <summary>
	/// Max is 3; the default value is Picture, not None.
	/// </summary>
	Max,
	None,
}
