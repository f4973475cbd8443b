public static class GameConstants
{
	/// <summary>
	/// Least spend probability, in percent, that marks an Android player as a spender.
	/// </summary>
	public const float AndroidMinSpendProbabilityForSpender = 30f;
	public const string FirstTimeOfferShopId = "FirstTimeOffer";
	public const string SecondTimeOfferShopId = "SecondTimeOffer";
	public const int changeNameGemsCost = 100;
}
