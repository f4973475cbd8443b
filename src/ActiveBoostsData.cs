using System.Collections.Generic;

public class ActiveBoostsData
{
	public const string XP = "XP";

	public List<ActiveBoostData> Boosts;

	/// <summary>
	/// The unexpired XP boost that lasts longest, or null.
	/// </summary>
	public ActiveBoostData GetAvailableXpBoost(int serverTime)
	{
		ActiveBoostData result = null;
		foreach (ActiveBoostData boost in Boosts)
		{
			if (boost.BoostType == XP && boost.ExpirationTime > serverTime && (result == null || boost.ExpirationTime > result.ExpirationTime))
			{
				result = boost;
			}
		}
		return result;
	}
}
