/// <summary>
/// True only when every stage of this campaign at that difficulty is played.
/// </summary>
public class CampaignEntry : MasterListEntry
{
	public bool IsAllBattlesPlayed(SinglePlayerDifficulty difficulty)
	{
		return SinglePlayerMasterList.Instance.GetEntriesByCampaignIdAndDifficulty(Id, difficulty).TrueForAll(x => x.Played);
	}
}
