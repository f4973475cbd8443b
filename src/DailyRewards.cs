/// <summary>
/// Lists today's rewards, one "type xamount" line each; once it is closed they count as shown.
/// </summary>
public class DailyRewards : GUI3DPopup
{
	public static void Show()
	{
		string text = string.Join("\n", GameData.Instance.DailyRewards.ConvertAll(prize => prize.PrizeType + " x" + prize.PrizeAmount));
		GUI3DPopupManager.Instance.ShowPopup("DailyRewards", text, null, null, (popup, result) => GameData.Instance.DailyRewards = null, null);
	}
}
