/// <summary>
/// The offer can be used from StartTime inclusive up to EndTime exclusive.
/// </summary>
public class PackOfferData
{
	public string ShopEntryId;
	public int StartTime;
	public int EndTime;

	public bool CanBeUsed(int serverTime)
	{
		return serverTime >= StartTime && serverTime < EndTime;
	}
}
