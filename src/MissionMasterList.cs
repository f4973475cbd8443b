using System.Collections.Generic;

/// <summary>
/// The GetNew... lookups fill the list passed in (a new one when null) and return it. They remember
/// which missions they have reported, for the current PlayerData, so each mission is reported once.
/// </summary>
public class MissionMasterList : MasterList<MissionMasterList, MissionEntry>
{
	private PlayerData reportedFor;
	private HashSet<string> reportedClaimable = new HashSet<string>();
	private HashSet<string> reportedAvailable = new HashSet<string>();

	public MissionMasterList() : base("missions")
	{
	}

	public List<MissionEntry> GetUnlockedMissions(List<MissionEntry> result)
	{
		return Fill(result, x => x.Unlocked, null, false);
	}

	public List<MissionEntry> GetNewMissionsNotClaimed(bool markAsReported, List<MissionEntry> result)
	{
		return Fill(result, x => x.CanBeClaimed, reportedClaimable, markAsReported);
	}

	public List<MissionEntry> GetNewMissionsAvailable(bool markAsReported, List<MissionEntry> result)
	{
		return Fill(result, x => x.InProgress && !x.CanBeClaimed, reportedAvailable, markAsReported);
	}

	private List<MissionEntry> Fill(List<MissionEntry> result, System.Predicate<MissionEntry> match, HashSet<string> reported, bool markAsReported)
	{
		if (reportedFor != GameData.Instance.PlayerData)
		{
			reportedFor = GameData.Instance.PlayerData;
			reportedClaimable.Clear();
			reportedAvailable.Clear();
		}
		result = result ?? new List<MissionEntry>();
		result.Clear();
		foreach (MissionEntry entry in Entries)
		{
			if (match(entry) && (reported == null || !reported.Contains(entry.Id)))
			{
				result.Add(entry);
			}
		}
		if (markAsReported)
		{
			result.ForEach(x => reported.Add(x.Id));
		}
		return result;
	}
}
