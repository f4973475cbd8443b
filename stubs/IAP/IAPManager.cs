// Stand-in for the billing plug-in (in-app purchases): answers unpaid. It has no pending purchase unless the host
// adds one with AddPendingPurchase, and knows no product unless the host adds one with AddProduct.
using System;
using System.Collections;
using System.Collections.Generic;

public class IAPManager : MonoBehaviorSingleton<IAPManager>
{
	private readonly Dictionary<string, IAPProduct> products = new Dictionary<string, IAPProduct>();
	private readonly List<PrizeResult> pendingPurchases = new List<PrizeResult>();

	/// <summary>Host hook: makes the store know a product by its store id (the shop entry's platform market id).</summary>
	public void AddProduct(string productId, string localizedPrice, string priceCurrencyCode)
	{
		products[productId] = new IAPProduct { localizedPrice = localizedPrice, priceCurrencyCode = priceCurrencyCode };
	}

	/// <summary>Host hook: a purchase paid in the store whose prize the game has not received yet.</summary>
	public void AddPendingPurchase(ServerPrizeData prize)
	{
		pendingPurchases.Add(new PrizeResult { ServerPrize = prize });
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
		return pendingPurchases.Count > 0;
	}

	/// <summary>
	/// Hands the pending purchases' prizes back on the next frame and clears them.
	/// </summary>
	public void ProcessPendingPurchases(Action<bool, List<PrizeResult>> callback)
	{
		StartCoroutine(ProcessNextFrame(callback));
	}

	private IEnumerator ProcessNextFrame(Action<bool, List<PrizeResult>> callback)
	{
		yield return null;
		List<PrizeResult> prizes = new List<PrizeResult>(pendingPurchases);
		pendingPurchases.Clear();
		callback(true, prizes);
	}
}
