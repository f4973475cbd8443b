/// <summary>
/// Another player as the friends screens show it: id, name and the hero shown beside the name.
/// </summary>
public class FriendData
{
	public string playerId;
	public string name;
	public HeroData hero;
	public RuneData[] heroRunes;
}
