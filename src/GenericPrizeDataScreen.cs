/// <summary>
/// Shows one prize that is neither a hero nor a rune; the parameters' onCloseCallback runs when
/// it closes.
/// </summary>
public class GenericPrizeDataScreen : GUI3DPopup
{
	public static void Show(GenericDataScreenParameters parameters)
	{
		GUI3DPopupManager.Instance.ShowPopup("GenericPrizeDataScreen", (popup, result) => parameters.onCloseCallback(), parameters);
	}

	protected override void OnPopupInit(GUI3DPopupParameters parameters)
	{
		PrizeData prize = ((GenericDataScreenParameters)parameters).prize;
		string type = string.IsNullOrEmpty(prize.PrizeId) ? prize.PrizeType.ToString() : prize.PrizeType + ": " + prize.PrizeId;
		messageText.SetTags(type + " x" + prize.Amount);
	}
}
