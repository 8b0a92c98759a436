/*
 * Names fifteen operating systems by family, each family ending in Unknown; Max equals 15.
 */
using UnityEngine;
public enum OperatingSystemEnum
{
	WindowsXP,
	WindowsVista,
	Windows7,
	WindowsUnknown,
	OsxTiger,
	OsxLeopard,
	OsxSnowLeopard,
	OsxLion,
	OsxUnknown,
	ios3,
	ios4,
	ios5,
	iosUnknown,
	AndroidUnknown,
	Unknown,
	Max,
	None,
}
