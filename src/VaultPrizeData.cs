/// <summary>
/// Wraps one server prize given by the vault.
/// </summary>
public class VaultPrizeData
{
	public ServerPrizeData ServerPrize;
}
