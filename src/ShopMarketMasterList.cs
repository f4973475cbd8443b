/// <summary>
/// GetEntryByPlatformIdAndShopId gives the first row matching both keys, or null when no row
/// matches.
/// </summary>
public class ShopMarketMasterList : MasterList<ShopMarketMasterList, ShopMarketEntry>
{
	public ShopMarketMasterList() : base("shopMarket")
	{
	}

	public ShopMarketEntry GetEntryByPlatformIdAndShopId(int platformId, string shopId)
	{
		return Entries.Find(x => x.PlatformId == platformId && x.ShopId == shopId);
	}
}
