/*
 * A dungeon stage: its energy cost and its prize sets.
 */
using System.Collections.Generic;

public class DungeonStageData
{
	public int EnergyRequirement;
	public List<DungeonStagePrizeSetData> PrizeSets;
}
