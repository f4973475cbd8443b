/// <summary>
/// Member names must match the data's text, because drop rows parse them with Enum.Parse.
/// </summary>
public enum ServerPrizeType
{
	Gold,
	Gems,
	XP,
	Boost,
	Resource,
	Hero,
	Energy,
	MultiplayerEnergy,
	Scroll,
	PvpCurrency,
	Rune,
	LuckyStone,
	RefillEnergy,
	RefillMultiplayerEnergy
}
