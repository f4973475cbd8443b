/*
 * One single-player stage read from JSON: its campaign, difficulty, energy cost and drop bag.
 * Played and Unlocked are not stored. They are worked out on every read from the player's played
 * stage Ids, so GameData must already hold player data. A stage with an empty RequiredStageId is
 * always unlocked.
 */
using System;
using System.Collections;

public class SinglePlayerEntry : MasterListEntry
{
	public string CampaignId;
	public SinglePlayerDifficulty Difficulty;
	public int EnergyCost;
	public string DropBagId;
	/// <summary>
	/// The stage whose battle must be played before this one unlocks; empty for none.
	/// </summary>
	public string RequiredStageId;

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		CampaignId = MiniJSONUtils.GetString(ht, "CampaignId");
		// Enum.Parse is case-sensitive here and throws on any name that is not a difficulty.
		Difficulty = (SinglePlayerDifficulty)Enum.Parse(typeof(SinglePlayerDifficulty), MiniJSONUtils.GetString(ht, "Difficulty"));
		EnergyCost = MiniJSONUtils.GetInt32(ht, "EnergyCost");
		DropBagId = MiniJSONUtils.GetString(ht, "DropBagId");
		RequiredStageId = MiniJSONUtils.GetString(ht, "RequiredStageId", string.Empty);
	}

	public bool Played
	{
		get { return GameData.Instance.PlayerData.PlayedStageIds.Contains(Id); }
	}

	public bool Unlocked
	{
		get { return RequiredStageId == string.Empty || GameData.Instance.PlayerData.PlayedStageIds.Contains(RequiredStageId); }
	}
}
