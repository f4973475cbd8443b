/// <summary>
/// Master list of CampaignEntry rows, given the name campaigns.
/// </summary>
public class CampaignMasterList : MasterList<CampaignMasterList, CampaignEntry>
{
	public CampaignMasterList() : base("campaigns")
	{
	}
}
