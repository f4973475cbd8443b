using System.Collections.Generic;

/// <summary>
/// The player's progress in the running events: how many times each sale, by shop entry id, was
/// bought.
/// </summary>
public class EventProgressData
{
	public Dictionary<string, int> SalePurchases;

	/// <summary>
	/// A sale with an ActionsLimit of 0 or less has no limit.
	/// </summary>
	public bool ValidateActionsLimit(ActiveLimitedTimeSaleData sale)
	{
		int purchases;
		SalePurchases.TryGetValue(sale.ShopEntryId, out purchases);
		return sale.ActionsLimit <= 0 || purchases < sale.ActionsLimit;
	}
}
