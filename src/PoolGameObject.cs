using UnityEngine;

/// <summary>
/// Marks an object handed out by a Pool; Return gives it back to that pool.
/// </summary>
public class PoolGameObject : MonoBehaviour
{
	public Pool pool;

	public void Return()
	{
		pool.Return(this);
	}
}
