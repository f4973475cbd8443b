using UnityEngine;

/// <summary>
/// Loads icons by name from the subclass's asset folder.
/// </summary>
public abstract class IconFactory<T> : MonoBehaviorSingleton<T> where T : IconFactory<T>
{
	protected abstract string AssetDirectory { get; }

	public Sprite GetIcon(string iconName)
	{
		return Resources.Load<Sprite>(AssetDirectory + iconName);
	}
}
