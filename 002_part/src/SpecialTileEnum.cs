using UnityEngine;

public enum SpecialTileEnum
{
	KindTeddy,
	BlueHeart,
	RedHeart,
	SmileySun,
	Raspberry,
	CuppyCake,
	Milk,
	Ginger,
	CandyCane,
	Tree,
	StormCloud,
	ThiefTeddy,
	/// <summary>
	/// Max counts the twelve special tiles; None is 13.
	/// </summary>
	Max,
	None,
}
