/*
 * Names touch phases; Max equals 7, the count of real phases before it.
 */
using UnityEngine;

public enum FirebrandTouchPhase
{
	Began,
	Moved,
	Stationary,
	Ended,
	Canceled,
	Entered,
	Exited,
	Max,
	None
}
