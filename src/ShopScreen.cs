public class ShopScreenParameters : GUI3DPopupParameters
{
	public ShopScreenTabIndex tab;
}

/// <summary>
/// The shop, the popup "Shop".
/// </summary>
public class ShopScreen : GUI3DPopupWithParameters<ShopScreenParameters>
{
	private const string GUI_NAME = "Shop";

	public ShopScrollList scrollList;

	public ShopScreenTabIndex Tab { get; private set; }

	/// <summary>
	/// animated is accepted for the caller: without transitions every opening is immediate.
	/// </summary>
	public static void Show(ShopScreenTabIndex tab, OnPopupCloseHandler onClose, bool animated)
	{
		GUI3DPopupManager.Instance.ShowPopup(GUI_NAME, onClose, new ShopScreenParameters { tab = tab });
	}

	/// <summary>
	/// Lists the master list's entries shown in the shop whose tab is the one asked for; opened by name
	/// alone (the Team screen's shop button), the shop shows its first tab.
	/// </summary>
	protected override void OnGui3DInit(ShopScreenParameters parameters)
	{
		Tab = parameters != null ? parameters.tab : ShopScreenTabIndex.Gems;
		scrollList.Init(MasterList<ShopMasterList, ShopEntry>.Instance.Entries.FindAll(entry => entry.ShowInShop && entry.GetShopScreenTabIndex() == Tab), null);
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
