// Stand-in for the billing plug-in (in-app purchases): answers unpaid. It has no pending or restored purchases
// and knows no product unless the host adds one with AddProduct.
using System;
using System.Collections.Generic;

public class IAPManager : MonoBehaviorSingleton<IAPManager>
{
	private readonly Dictionary<string, IAPProduct> products = new Dictionary<string, IAPProduct>();

	/// <summary>Host hook: makes the store know a product by its store id (the shop entry's platform market id).</summary>
	public void AddProduct(string productId, string localizedPrice, string priceCurrencyCode)
	{
		products[productId] = new IAPProduct { localizedPrice = localizedPrice, priceCurrencyCode = priceCurrencyCode };
	}

	public IAPProduct GetIAPProduct(ShopEntry entry)
	{
		IAPProduct product;
		products.TryGetValue(entry.GetPlatformMarketId(), out product);
		return product;
	}

	public bool IsInitialized()
	{
		return true;
	}

	public bool HasPendingPurchases()
	{
		return false;
	}

	public void ProcessPendingPurchases(Action<bool, List<PrizeResult>> callback)
	{
		callback(true, new List<PrizeResult>());
	}
}
