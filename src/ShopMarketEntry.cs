/*
 * A store price row read from JSON. It names the platform and shop entry it prices, the MarketId,
 * and the cost in hundredths with text to put before and after it. ShopMarketMasterList finds a
 * row by PlatformId and ShopId.
 */
using System.Collections;

public class ShopMarketEntry : MasterListEntry
{
	public int PlatformId;
	public string ShopId;
	public string MarketId;
	/// <summary>
	/// In hundredths: 499 is 4.99.
	/// </summary>
	public int CostMarket;
	public string CostMarketPrefix;
	public string CostMarketSuffix;

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		PlatformId = MiniJSONUtils.GetInt32(ht, "PlatformId");
		ShopId = MiniJSONUtils.GetString(ht, "ShopId");
		MarketId = MiniJSONUtils.GetString(ht, "MarketId");
		CostMarket = MiniJSONUtils.GetInt32(ht, "CostMarket");
		// Only the prefix and the suffix are given a fallback, the empty string, when they are
		// absent.
		CostMarketPrefix = MiniJSONUtils.GetString(ht, "CostMarketPrefix", string.Empty);
		CostMarketSuffix = MiniJSONUtils.GetString(ht, "CostMarketSuffix", string.Empty);
	}
}
