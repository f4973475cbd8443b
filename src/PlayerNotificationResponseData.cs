/// <summary>
/// Response carrying the prizes that handling a notification gave.
/// </summary>
public class PlayerNotificationResponseData
{
	public PrizeResult[] prizesData;
}
