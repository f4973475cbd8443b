/// <summary>
/// A guild's name and its total power rating.
/// </summary>
public class GuildData
{
	public string Name;
	public int TotalPowerRating;
}
