/// <summary>
/// GetEntryByLevel gives the first row with that level, or null when there is none.
/// </summary>
public class PlayerLevelMasterList : MasterList<PlayerLevelMasterList, PlayerLevelEntry>
{
	public PlayerLevelMasterList() : base("playerLevels")
	{
	}

	public PlayerLevelEntry GetEntryByLevel(int level)
	{
		return Entries.Find(x => x.Level == level);
	}
}
