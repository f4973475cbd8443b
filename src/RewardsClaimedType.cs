/// <summary>
/// Whether the rewards claimed are normal rewards or arena rewards.
/// </summary>
public enum RewardsClaimedType
{
	Normal,
	Arena
}
