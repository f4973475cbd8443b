using UnityEngine;

/// <summary>
/// Finds pools by name among the Pool objects in the scene, active or not.
/// </summary>
public class PoolManager : MonoBehaviorSingleton<PoolManager>
{
	public Pool GetPool(string poolName)
	{
		foreach (Pool pool in Object.FindObjectsOfType<Pool>(true))
		{
			if (pool.name == poolName)
			{
				return pool;
			}
		}
		return null;
	}
}
