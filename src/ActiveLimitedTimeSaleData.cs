/// <summary>
/// A sale on one shop entry between StartTime and EndTime, limited to ActionsLimit purchases.
/// </summary>
public class ActiveLimitedTimeSaleData
{
	public string ShopEntryId;
	public int PriceDiscountPercent;
	public int AmountIncreasePercent;
	public int ActionsLimit;
	public int StartTime;
	public int EndTime;

	public bool IsActive(int serverTime)
	{
		return serverTime >= StartTime && serverTime < EndTime;
	}
}
