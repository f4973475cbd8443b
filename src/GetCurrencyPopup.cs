/// <summary>
/// Offers the player more currency.
/// </summary>
public class GetCurrencyPopup : GUI3DPopup
{
	public static void ShowForGems()
	{
		GUI3DPopupManager.Instance.ShowPopup("GetCurrencyPopup");
	}
}
