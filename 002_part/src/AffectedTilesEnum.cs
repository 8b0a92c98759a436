/*
 * A plain enum of three values; its default, the zero value, is None.
 */
using UnityEngine;

public enum AffectedTilesEnum
{
	None,
	Adjacent,
	ColinearHorizontal,
}
