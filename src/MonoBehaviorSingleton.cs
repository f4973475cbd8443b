using UnityEngine;

/// <summary>
/// One live object of type T. Instance is the object that last woke, else one found in the scene,
/// else a new GameObject named after T with T added (its Awake then sets it).
/// </summary>
public class MonoBehaviorSingleton<T> : MonoBehaviour where T : MonoBehaviorSingleton<T>
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Object.FindObjectOfType<T>();
			}
			if (instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}

	protected void Awake()
	{
		instance = (T)this;
		Initialize();
	}

	protected virtual void Initialize()
	{
	}
}
