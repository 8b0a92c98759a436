/*
 * A plain six-value enum whose default, the zero value, is Unknown.
 */
using UnityEngine;

public enum AspectRatioEnum
{
	Unknown,
	Aspect1by1,
	Aspect4by3,
	Aspect3by2,
	Aspect16by10,
	Aspect16by9,
}
