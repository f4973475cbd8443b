/// <summary>
/// One active boost: its type and the time it expires.
/// </summary>
public class ActiveBoostData
{
	public string BoostType;
	public int ExpirationTime;
}
