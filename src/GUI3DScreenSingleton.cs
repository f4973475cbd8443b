/// <summary>
/// A screen with one instance in the scene; Instance is null while there is none.
/// </summary>
public class GUI3DScreenSingleton<T> : GUI3DScreen where T : GUI3DScreenSingleton<T>
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (!instance)
			{
				T[] found = FindObjectsOfType<T>(true);
				instance = found.Length > 0 ? found[0] : null;
			}
			return instance;
		}
	}
}
