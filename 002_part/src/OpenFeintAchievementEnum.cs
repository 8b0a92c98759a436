/// <summary>
/// Names seventeen achievements, FirstMatch through StrokeTheBunty, by default numbering from zero;
/// Max equals 17, their count, and None follows.
/// </summary>
public enum OpenFeintAchievementEnum
{
	FirstMatch,
	HazardOutTrap,
	HazardCleared,
	VisitSticker,
	SaveStickerPic,
	SendEmailAndFacebook,
	LoseManyTimes,
	ManyTileMatches,
	ManyTilesOutTrap,
	GotAllStickers,
	ReachLevel1,
	ReachLevel2,
	ReachLevel3,
	ReachLevel4,
	ReachLevel5,
	ReachLevel6,
	StrokeTheBunty,
	Max,
	None,
}
