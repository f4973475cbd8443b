/// <summary>
/// The popup "DailyRewards": lists today's rewards, one "type xamount" line each. Once it is closed
/// they count as shown.
/// </summary>
public class DailyRewardsPopup : GUI3DPopup
{
	protected override void OnPopupInit(GUI3DPopupParameters parameters)
	{
		messageText.SetTags(string.Join("\n", GameData.Instance.DailyRewards.ConvertAll(prize => prize.PrizeType + " x" + prize.PrizeAmount)));
	}

	private void OnDisable()
	{
		GameData.Instance.DailyRewards = null;
	}
}
