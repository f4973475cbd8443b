/*
 * Creates one pool per buff prefab at startup, keyed by the classification set on that prefab, and
 * hands out instances by classification. If two prefabs share a classification, the later one's
 * pool replaces the earlier one in the map.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarBuffFactory : MonoBehaviorSingleton<AvatarBuffFactory>
{
	public AvatarBuffElement[] prefabs;
	
	private Dictionary<AttributeModifierClassification, ExtendablePool<AvatarBuffElement>> buffMap
		= new Dictionary<AttributeModifierClassification, ExtendablePool<AvatarBuffElement>>();
	
	protected override void Initialize()
	{
		for (int i = 0; i < prefabs.Length; i++) 
		{
			var pool =  new ExtendablePool<AvatarBuffElement>(prefabs[i], transform);
			// Each pool is pre-sized to five instances and parented under this factory's
			// transform.
			pool.SetInitialSize(5);
			buffMap[prefabs[i].type] = pool;	
		}
	}
	/// <summary>
	/// Returns null when no prefab was registered for the classification, so callers must check the
	/// result.
	/// </summary>
	public AvatarBuffElement GetBuff(AttributeModifierClassification classification)
	{
	  if (buffMap.ContainsKey(classification))
	    return buffMap[classification].Retrieve();
	  return null;
	}
	
}
