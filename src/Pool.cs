using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of a prefab, found in PoolManager by this pool's name (name it after the prefab). Free
/// copies wait inactive under the pool.
/// </summary>
public class Pool : MonoBehaviour
{
	public GameObject prefab;
	private Stack<PoolGameObject> free = new Stack<PoolGameObject>();

	public PoolGameObject Retrieve()
	{
		PoolGameObject item;
		if (free.Count > 0)
		{
			item = free.Pop();
		}
		else
		{
			GameObject copy = Object.Instantiate(prefab, transform);
			item = copy.GetComponent<PoolGameObject>();
			if (item == null)
			{
				item = copy.AddComponent<PoolGameObject>();
			}
			item.pool = this;
		}
		item.gameObject.SetActive(true);
		return item;
	}

	public void Return(PoolGameObject item)
	{
		item.gameObject.SetActive(false);
		item.transform.SetParent(transform);
		free.Push(item);
	}
}
