/// <summary>
/// Master list of PlayerPortraitEntry rows, given the name playerPortraits.
/// </summary>
public class PlayerPortraitsMasterList : MasterList<PlayerPortraitsMasterList, PlayerPortraitEntry>
{
	public PlayerPortraitsMasterList() : base("playerPortraits")
	{
	}
}
