using UnityEngine;

/// <summary>
/// An object kept in an ExtendablePool, told when it is handed out and when it comes back.
/// </summary>
public interface PoolableObject<T> where T : Component, PoolableObject<T>
{
	void OnRetrieve(ExtendablePool<T> pool);
	void OnReturn();
}
