/// <summary>
/// One shop row: the entry's name and its cost on the buy button (in-app price for in-app entries).
/// </summary>
public class ShopEntryGUI : GUI3DScrollListItem<ShopEntry>
{
	public GUI3DText nameText;
	public BuyButtonUI buyButton;

	protected override void OnInit()
	{
		int serverTime = MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow();
		nameText.SetTags(dataItem.NameLocalizable.ToString());
		buyButton.Show(dataItem.GetCostGold(serverTime), dataItem.GetCostGems(serverTime), dataItem.IsIAP ? dataItem.GetInAppPrice() : null);
	}
}
