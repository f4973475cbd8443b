/// <summary>
/// Master list of ShopEntry rows, given the name shop.
/// </summary>
public class ShopMasterList : MasterList<ShopMasterList, ShopEntry>
{
	public ShopMasterList() : base("shop")
	{
	}
}
