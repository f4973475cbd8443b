/// <summary>
/// Player features: PvP and guild.
/// </summary>
public enum PlayerFeature
{
	Pvp,
	Guild
}
