/// <summary>
/// Shows one rune prize (parameters.prize, as the rune holds nothing to show); the parameters'
/// onCloseCallback runs when it closes.
/// </summary>
public class GenericRuneDataScreen : GUI3DPopup
{
	public static void Show(GenericDataScreenParameters parameters)
	{
		GUI3DPopupManager.Instance.ShowPopup("GenericRuneDataScreen", (popup, result) => parameters.onCloseCallback(), parameters);
	}

	protected override void OnPopupInit(GUI3DPopupParameters parameters)
	{
		PrizeData prize = ((GenericDataScreenParameters)parameters).prize;
		messageText.SetTags(prize.PrizeType + " x" + prize.Amount);
	}
}
