/// <summary>
/// Shows a shop offer by its name and description; closes with Confirm (Yes) to take it.
/// </summary>
public class SpecialOfferPopup : GUI3DPopup
{
	public static void Show(ShopEntry entry, OnPopupCloseHandler onClose)
	{
		GUI3DPopupManager.Instance.ShowPopup("SpecialOfferPopup", entry.DescriptionLocalizable.ToString(), entry.NameLocalizable.ToString(), null, onClose, null);
	}
}
