/*
 * Represents one shop item loaded from a JSON hashtable, and works out its prices, visibility and
 * shop tab from shared game state. InitFromJson fills every field. Visibility combines the
 * ShowInShop flag with the country include and exclude lists and the player's spender status. Gold
 * and gem prices are scaled by a limited-time sale found by this entry's Id in GameData.
 * Real-money prices come from the platform market entry or, on Android and iOS, from the IAP
 * product. The drop bag named by DropBagId decides whether a purchase is useful and which tab
 * lists the item.
 */
using UnityEngine;
using System;
using System.Collections;

public class ShopEntry : MasterListEntry
{
	private	string			Name;
	private	string			Description;
	public	bool			Enabled;

	public string Icon;
	public string Background;

	/// <summary>
	/// Base prices before any sale; a value of zero or less makes the matching GetCost method
	/// return 0.
	/// </summary>
	private	int				CostGold;
	private	int				CostGems;
	public	bool			IsIAP;

	public	string			DropBagId;

	public	bool			SaleOnly;

	private	bool			showInShop;
	private	bool			showToSpenders;
	private	bool			showToNotSpenders;

	/// <summary>
	/// Filled by splitting the JSON strings on ';'. An empty include list lets every country that
	/// is not excluded through.
	/// </summary>
	private string[] 		includeInCountryCodesSplit;
	private string[] 		excludeInCountryCodesSplit;

	public bool IsOfferWall = false;

	public ShopEntry()
	{
	}

	public bool ShowInShop
	{
		get
		{ 
			// The raw flag alone is not enough: the country and spender filters must also pass.
			return showInShop && UsableInCountryCode();
		}
	}

	public GUI3DLocalizationTextProxy NameLocalizable
	{
		get
		{
			return new GUI3DLocalizationTextProxy("Shop", this.Name, this.Id);
		}
	}

	public GUI3DLocalizationTextProxy DescriptionLocalizable
	{
		get
		{
			return new GUI3DLocalizationTextProxy("Shop", this.Description, this.Id);
		}
	}

	public ShopMarketEntry  MarketEntry
	{
		get
		{
			// Looked up again on each access from the current platform id and this Id; callers
			// below check for null before reading it.
			return MasterList<ShopMarketMasterList, ShopMarketEntry>.Instance. GetEntryByPlatformIdAndShopId(AccountServer.GetPlatformId(), this.Id);
		}
	}

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		
		this.Name		= MiniJSONUtils.GetString(	ht, 	"Name",			string.Empty);
		this.Description= MiniJSONUtils.GetString(	ht, 	"Description",	string.Empty);
		this.Enabled	= MiniJSONUtils.GetBool(	ht, 	"Enabled",		false);

		this.Icon		= MiniJSONUtils.GetString(	ht, 	"Icon",			string.Empty);
		this.Background	= MiniJSONUtils.GetString(	ht, 	"Background",	string.Empty);

		this.CostGold	= MiniJSONUtils.GetInt32(	ht, 	"CostGold",		0);
		this.CostGems	= MiniJSONUtils.GetInt32(	ht, 	"CostGems",		0);

		this.IsIAP		= MiniJSONUtils.GetBool(	ht, 	"IsIAP", 		false);
		this.SaleOnly	= MiniJSONUtils.GetBool(	ht, 	"SaleOnly", 	false);

		this.DropBagId	= MiniJSONUtils.GetString(	ht, 	"DropBagId",	string.Empty);

		this.showInShop = MiniJSONUtils.GetBool(	ht, 	"ShowInShop", 	false);
		this.includeInCountryCodesSplit = StringUtil.SplitStringArray(MiniJSONUtils.GetString(ht,	"IncludeInCountryCodes", string.Empty),	';');
		this.excludeInCountryCodesSplit = StringUtil.SplitStringArray(MiniJSONUtils.GetString(ht,	"ExcludeInCountryCodes", string.Empty),	';');
		// Both flags default to true, so entries without them are shown to every player.
		this.showToSpenders = MiniJSONUtils.GetBool(ht,	"ShowToSpenders", true);
		this.showToNotSpenders = MiniJSONUtils.GetBool(ht,	"ShowToNotSpenders", true);
	}


	public int	GetPricePercent(int serverTime)
	{
		ActiveLimitedTimeSaleData activeLimitedTimeSaleData = GetLimitedTimeSale(serverTime);
		if (activeLimitedTimeSaleData != null)
		{
			// A 30% discount gives 70. Discounts over 100 clamp to 0, and GetCostGold/GetCostGems
			// then raise the price to 1.
			return Math.Max(100 - activeLimitedTimeSaleData.PriceDiscountPercent, 0);
		}
		return 100;
	}

	public bool UsableInCountryCode()
	{
		string countryCode = GameData.Instance.CountryCode;
		// Exclusion is checked first, so a code in both lists is rejected.
		if (Array.IndexOf(excludeInCountryCodesSplit, countryCode) >= 0)
			return false;
		
		if (includeInCountryCodesSplit.Length > 0 && Array.IndexOf(includeInCountryCodesSplit, countryCode) < 0)
			return false;

		// Setting both spender flags false hides the entry from every player.
		if (!showToSpenders && MonoBehaviorSingleton<PlayerProfileManager>.Instance.IsSpender)
			return false;
		
		if (!showToNotSpenders && !MonoBehaviorSingleton<PlayerProfileManager>.Instance.IsSpender)
			return false;
		
		return true;
	}

	public int GetAmountPercent(int serverTime)
	{
		ActiveLimitedTimeSaleData activeLimitedTimeSaleData = GetLimitedTimeSale(serverTime);
		if (activeLimitedTimeSaleData != null)
		{
			// A 50% increase gives 150; only increases below -100 would hit the clamp at 0.
			return Math.Max(100 + activeLimitedTimeSaleData.AmountIncreasePercent, 0);
		}
		return 100;
	}

	public ActiveLimitedTimeSaleData GetLimitedTimeSale(int serverTime)
	{
		for (int i = 0; i < GameData.Instance.ActiveLimitedTimeSales.Length; i++)
		{
			// Only the first active sale with this Id is considered. If it fails the player's
			// action limit, null is returned without searching further.
			if (GameData.Instance.ActiveLimitedTimeSales[i].IsActive(serverTime) && GameData.Instance.ActiveLimitedTimeSales[i].ShopEntryId == this.Id)
			{
				ActiveLimitedTimeSaleData activeLimitedTimeSaleData = GameData.Instance.ActiveLimitedTimeSales[i];
				if(!GameData.Instance.PlayerData.EventProgressData.ValidateActionsLimit(activeLimitedTimeSaleData))
				{
					activeLimitedTimeSaleData = null;
				}
				return activeLimitedTimeSaleData;
			}
		}
		return null;
	}

	public int	GetCostGold(int serverTime, bool includeLimitedTimeSales = true)
	{
		if (CostGold > 0)
		{
			int percent = includeLimitedTimeSales ? GetPricePercent(serverTime) : 100;
			// Integer division truncates, so 99 gold at 70% is 6930 / 100 = 69. The minimum of 1
			// keeps a discounted item from becoming free.
			int costGold = CostGold * percent / 100;
			costGold = Math.Max(costGold, 1);
			return costGold;
		}
		return 0;
	}

	public int	GetCostGems(int serverTime, bool includeLimitedTimeSales = true)
	{
		if (CostGems > 0)
		{
			int percent = includeLimitedTimeSales ? GetPricePercent(serverTime) : 100;
			// Same rounding and floor as the gold price, applied to the gem cost.
			int costGems = CostGems * percent / 100;
			costGems = Math.Max(costGems, 1);
			return costGems;
		}
		return 0;
	}

	public int	GetCostMarket()
	{
		if (MarketEntry != null)
		{
			return MarketEntry.CostMarket;
		}
		return 0;
	}

	public string GetPlatformMarketId()
	{
		if (MarketEntry != null)
		{
			return MarketEntry.MarketId;
		}
		return string.Empty;
	}

	public string GetInAppPrice()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			IAPProduct iAPProduct = MonoBehaviorSingleton<IAPManager>.Instance.GetIAPProduct(this);
			if (iAPProduct != null)
			{
				// The currency code is passed as both the code and the symbol to FormatPrice.
				return FormatPrice(iAPProduct.localizedPrice, iAPProduct.priceCurrencyCode, iAPProduct.priceCurrencyCode);
			}
		}
		string costMarketPrefix = GetPlatformMarketCostPreffix();
		string costMarketSuffix = GetPlatformMarketCostSuffix();
		// CostMarket is stored in hundredths, so 499 is shown as "$ 4.99" with the default prefix.
		// With no market entry the result is "$ 0.00".
		double costMarket = GetCostMarket() / 100.0;
		return costMarketPrefix + ((costMarketPrefix == string.Empty) ? string.Empty : " ") + string.Format("{0:0.00}", costMarket) + ((costMarketSuffix == string.Empty) ? string.Empty : " ") + costMarketSuffix;
	}

	public bool ValidateCanBePurchased()
	{
		DropEntry[] entriesByBagId = MasterList<DropsMasterList, DropEntry>.Instance.GetEntriesByBagId(DropBagId);
		int usefulDrops = 0;
		// An empty bag leaves usefulDrops at 0, so the item cannot be purchased.
		foreach (DropEntry dropEntry in entriesByBagId)
		{
			switch (dropEntry.ServerPrize.PrizeType)
			{
			case ServerPrizeType.RefillEnergy:
				// Energy refills count only while the player is below the maximum, so a bag
				// holding only full refills is rejected.
				if (GameData.Instance.PlayerData.GetSinglePlayerEnergy(MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow()) < GameData.Instance.PlayerData.GetMaxEnergy())
				{
					usefulDrops++;
				}
				break;
			case ServerPrizeType.RefillMultiplayerEnergy:
				if (GameData.Instance.PlayerData.GetMultiplayerEnergy(MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow()) < GameData.Instance.PlayerData.GetMaxMultiplayerEnergy())
				{
					usefulDrops++;
				}
				break;
			default:
				usefulDrops++;
				break;
			}
		}
		return (usefulDrops > 0);
	}

	private static string FormatPrice(string formattedPrice, string currencyCode, string currencySymbol)
	{
		string result = string.Empty;
		if (string.Equals(currencyCode, "USD", StringComparison.InvariantCultureIgnoreCase))
		{
			
			// Every dollar marker is stripped and "$ " is put in front, so "US$4.99" becomes "$
			// 4.99".
			string priceValue = formattedPrice.ToUpperInvariant().Replace("USD", string.Empty).Replace("US$", string.Empty).Replace("$", string.Empty);
			if (!string.IsNullOrEmpty(currencySymbol))
				priceValue = priceValue.Replace(currencySymbol.ToUpperInvariant(), string.Empty);
			
			if (!string.IsNullOrEmpty(currencyCode))
				priceValue = priceValue.Replace(currencyCode.ToUpperInvariant(), string.Empty);
			
			result = "$" + " " + priceValue;
		}
		else if (!string.IsNullOrEmpty(currencySymbol) && (formattedPrice.StartsWith(currencySymbol) || formattedPrice.EndsWith(currencySymbol)))
		{
			try
			{
				if (formattedPrice.StartsWith(currencySymbol))
				{
					string priceValue = formattedPrice.Replace(currencySymbol, string.Empty);
					result = currencySymbol + " " + priceValue.Trim();
				}
				else
				{
					string priceValue = formattedPrice.Replace(currencySymbol, string.Empty);
					result = priceValue.Trim() + " " + currencySymbol;
				}
			}
			catch (Exception e)
			{
				Debug.LogError("Price formatting error, using default formatted price. Error: " + e.ToString());
				result = formattedPrice;
			}
		}
		else
		{
			// A price that neither starts nor ends with the symbol is returned unchanged.
			result = formattedPrice;
		}
		return result;
	}

	public string GetPlatformMarketCostPreffix()
	{
		if (MarketEntry != null)
		{
			return MarketEntry.CostMarketPrefix;
		}
		// A "$" prefix is used when no market row exists, which matches the formatting in
		// GetInAppPrice.
		return "$";
	}

	public string GetPlatformMarketCostSuffix()
	{
		if (MarketEntry != null)
		{
			return MarketEntry.CostMarketSuffix;
		}
		return string.Empty;
	}

	public ShopScreenTabIndex GetShopScreenTabIndex()
	{
		DropEntry[] entriesByBagId = MasterList<DropsMasterList, DropEntry>.Instance.GetEntriesByBagId(DropBagId);
		// Only single-prize bags are sorted by prize type. Multi-prize bags and unlisted types
		// fall through to the Gold tab.
		if (entriesByBagId.Length == 1)
		{
			switch (entriesByBagId[0].ServerPrize.PrizeType)
			{
			case ServerPrizeType.Gems:
				return ShopScreenTabIndex.Gems;
			case ServerPrizeType.Gold:
				return ShopScreenTabIndex.Gold;
			case ServerPrizeType.Boost:
			case ServerPrizeType.Energy:
			case ServerPrizeType.MultiplayerEnergy:
			case ServerPrizeType.RefillEnergy:
			case ServerPrizeType.RefillMultiplayerEnergy:
				return ShopScreenTabIndex.Energy;
			}
		}
		return ShopScreenTabIndex.Gold;
	}
}
