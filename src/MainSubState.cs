/// <summary>
/// Sub-states of the main state: none, or the campaign selector.
/// </summary>
public enum MainSubState
{
	None,
	CampaignSelector
}
