/*
 * One set of dungeon prizes, held as a list.
 */
using System.Collections.Generic;

public class DungeonStagePrizeSetData
{
	public List<DungeonStagePrizeData> Prizes;
}
