using UnityEngine;

public enum PrefabFamilyEnum
{
	Naive,
	/// <summary>
	/// Naive is the only family, so Max is 1.
	/// </summary>
	Max,
	None,
}
