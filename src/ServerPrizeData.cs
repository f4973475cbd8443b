/// <summary>
/// A prize as the server defines it: a type, an id for resources and heroes, and an amount (or a
/// range when the amount is rolled).
/// </summary>
public class ServerPrizeData
{
	public ServerPrizeType PrizeType;
	public string PrizeId;
	public int PrizeAmount;
	public int PrizeMinAmount;
	public int PrizeMaxAmount;

	/// <summary>
	/// For a hero prize, the hero prize entry named by PrizeId.
	/// </summary>
	public ServerHeroPrizeEntry GetServerHeroPrizeEntry()
	{
		return MasterList<ServerHeroPrizesMasterList, ServerHeroPrizeEntry>.Instance.GetEntryById(PrizeId);
	}
}
