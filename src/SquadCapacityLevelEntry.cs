using System.Collections;

public class SquadCapacityLevelEntry : MasterListEntry
{
	public int CapacityLevel;
	public int Capacity;
	/// <summary>
	/// The price of upgrading from this level to the next.
	/// </summary>
	public PriceData price;

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		CapacityLevel = MiniJSONUtils.GetInt32(ht, "CapacityLevel");
		Capacity = MiniJSONUtils.GetInt32(ht, "Capacity");
		price = new PriceData(0, MiniJSONUtils.GetInt32(ht, "Gems"));
	}
}
