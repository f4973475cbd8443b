/// <summary>
/// Wraps one server prize inside a dungeon prize set.
/// </summary>
public class DungeonStagePrizeData
{
	public ServerPrizeData Prize;
}
