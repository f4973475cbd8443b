using System.Collections.Generic;

/// <summary>
/// The player's resources by id: gold, gems and items such as "changeNameToken".
/// </summary>
public class InventoryData
{
	public const string GOLD = "gold";
	public const string GEMS = "gems";

	public Dictionary<string, int> Resources;

	public int GetResourcesAmount(string resourceId)
	{
		int amount;
		Resources.TryGetValue(resourceId, out amount);
		return amount;
	}

	public bool HasResources(string resourceId, int amount)
	{
		return GetResourcesAmount(resourceId) >= amount;
	}

	/// <summary>
	/// A negative amount spends.
	/// </summary>
	public void AddResources(string resourceId, int amount)
	{
		Resources[resourceId] = GetResourcesAmount(resourceId) + amount;
	}
}
