using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of a prefab kept inactive under a parent; Retrieve makes a new copy when none is free.
/// </summary>
public class ExtendablePool<T> where T : Component, PoolableObject<T>
{
	private T prefab;
	private Transform parent;
	private Stack<T> free = new Stack<T>();

	public ExtendablePool(T prefab, Transform parent)
	{
		this.prefab = prefab;
		this.parent = parent;
	}

	public void SetInitialSize(int size)
	{
		while (free.Count < size)
		{
			T item = Object.Instantiate(prefab, parent);
			item.gameObject.SetActive(false);
			free.Push(item);
		}
	}

	public T Retrieve()
	{
		T item = free.Count > 0 ? free.Pop() : Object.Instantiate(prefab, parent);
		item.gameObject.SetActive(true);
		item.OnRetrieve(this);
		return item;
	}

	public void Return(T item)
	{
		item.OnReturn();
		item.gameObject.SetActive(false);
		item.transform.SetParent(parent);
		free.Push(item);
	}
}
