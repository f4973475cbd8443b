using System;
using System.Collections;

/// <summary>
/// A mission's state comes from the player's PlayerMissionData: started missions have one, claimed
/// ones keep it with Claimed set.
/// </summary>
public class MissionEntry : MasterListEntry
{
	public MissionType MissionType;
	public string Description;
	public int Goal;
	public ServerPrizeType PrizeType;
	public string PrizeId;
	public int PrizeAmount;
	/// <summary>
	/// The mission that must be claimed before this one unlocks; empty for none.
	/// </summary>
	public string RequiredMissionId;

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		MissionType = (MissionType)Enum.Parse(typeof(MissionType), MiniJSONUtils.GetString(ht, "MissionType"));
		Description = MiniJSONUtils.GetString(ht, "Description");
		Goal = MiniJSONUtils.GetInt32(ht, "Goal");
		PrizeType = (ServerPrizeType)Enum.Parse(typeof(ServerPrizeType), MiniJSONUtils.GetString(ht, "PrizeType"));
		PrizeId = MiniJSONUtils.GetString(ht, "PrizeId");
		PrizeAmount = MiniJSONUtils.GetInt32(ht, "PrizeAmount");
		RequiredMissionId = MiniJSONUtils.GetString(ht, "RequiredMissionId", string.Empty);
	}

	private PlayerMissionData PlayerMission
	{
		get { return GameData.Instance.PlayerData.Missions.Find(x => x.MissionId == Id); }
	}

	public bool InProgress
	{
		get { return PlayerMission != null && !PlayerMission.Claimed; }
	}

	public bool CanBeClaimed
	{
		get { return InProgress && PlayerMission.Progress >= Goal; }
	}

	/// <summary>
	/// Not started yet, and its required mission (if any) is claimed.
	/// </summary>
	public bool Unlocked
	{
		get
		{
			MissionEntry required = MasterList<MissionMasterList, MissionEntry>.Instance.GetEntryById(RequiredMissionId);
			return PlayerMission == null && (required == null || (required.PlayerMission != null && required.PlayerMission.Claimed));
		}
	}

	public GUI3DLocalizationTextProxy DescriptionLocalizable
	{
		get { return new GUI3DLocalizationTextProxy("Missions", Description, Id); }
	}
}
