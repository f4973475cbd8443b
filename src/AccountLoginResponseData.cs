/// <summary>
/// What the server said about the account at login.
/// </summary>
public class AccountLoginResponseData
{
	public bool synchronizedInCurrentPlatform;
}
