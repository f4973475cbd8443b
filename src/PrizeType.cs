/// <summary>
/// The prize types of ServerPrizeType, by the same names.
/// </summary>
public enum PrizeType
{
	Gold,
	Gems,
	Resource,
	Hero,
	Rune,
	XP,
	Boost,
	Energy,
	MultiplayerEnergy,
	Scroll,
	PvpCurrency,
	LuckyStone,
	RefillEnergy,
	RefillMultiplayerEnergy
}
