/// <summary>
/// The default value is GoodSpecialCollide, since None is not zero.
/// </summary>
public enum EffectEnum
{
	GoodSpecialCollide,
	ThiefTeddyHand,
	BlueHeartSuction,
	LightningStrike,
	Tornado,
	TimeBonus,
	Max,
	None,
}
