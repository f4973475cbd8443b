/// <summary>
/// The shop, the popup "Shop".
/// </summary>
public class ShopScreen : GUI3DPopup
{
	private const string GUI_NAME = "Shop";

	/// <summary>
	/// tab and animated are accepted for the caller; the shop opens as it is.
	/// </summary>
	public static void Show(ShopScreenTabIndex tab, OnPopupCloseHandler onClose, bool animated)
	{
		GUI3DPopupManager.Instance.ShowPopup(GUI_NAME, onClose);
	}

	public static bool IsVisible()
	{
		GUI3DPopup shop = GUI3DPopupManager.Instance.FindPopup(GUI_NAME);
		return shop && shop.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// True while the shop's GUI3DTransition, if it has one, runs.
	/// </summary>
	public static bool IsTransitioning()
	{
		GUI3DPopup shop = GUI3DPopupManager.Instance.FindPopup(GUI_NAME);
		GUI3DTransition transition = shop ? shop.GetComponent<GUI3DTransition>() : null;
		return transition && transition.IsTransitioning();
	}
}
