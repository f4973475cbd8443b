/*
 * A squad: its name, portrait, heroes and capacity level. Both capacity properties look up the
 * capacity master list on every read.
 */
using System.Collections.Generic;

public class SquadData
{
	public string Name;
	public string PortraitId;
	public List<HeroData> Heroes;
	/// <summary>
	/// Index into the squad capacity master list.
	/// </summary>
	public int CapacityLevel;

	public int BarracksCapacity
	{
		get { return MasterList<SquadCapacityLevelMasterList, SquadCapacityLevelEntry>.Instance.GetEntryByLevel(CapacityLevel).Capacity; }
	}

	public bool CanLevelUpCapacity
	{
		// There is no level 4 entry, so a squad at capacity level 3 gets false here.
		get { return MasterList<SquadCapacityLevelMasterList, SquadCapacityLevelEntry>.Instance.GetEntryByLevel(CapacityLevel + 1) != null; }
	}
}
