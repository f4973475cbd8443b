/// <summary>
/// A prize the server granted.
/// </summary>
public class PrizeResult
{
	public ServerPrizeData ServerPrize;
}
