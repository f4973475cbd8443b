/// <summary>
/// The tabs of the shop screen that a shop entry is sorted onto.
/// </summary>
public enum ShopScreenTabIndex
{
	Gems,
	Gold,
	Energy,
	Summons
}
