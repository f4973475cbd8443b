/// <summary>
/// The answer to a vault roll: which of the vault's prizes came out, and what the player got.
/// </summary>
public class VaultPrizeResult
{
	public PrizeData Prize;
}
