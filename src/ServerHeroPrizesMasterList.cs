/// <summary>
/// Master list of hero prize rows, given the name serverHeroPrizes.
/// </summary>
public class ServerHeroPrizesMasterList : MasterList<ServerHeroPrizesMasterList, ServerHeroPrizeEntry>
{
	public ServerHeroPrizesMasterList() : base("serverHeroPrizes")
	{
	}
}
