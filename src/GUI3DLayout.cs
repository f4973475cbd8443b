using UnityEngine;

/// <summary>
/// Switches between layouts kept as children named after them: LoadFromLayout shows the child of
/// that name and hides the others.
/// </summary>
public class GUI3DLayout : MonoBehaviour
{
	public void LoadFromLayout(string layoutName)
	{
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(child.name == layoutName);
		}
	}
}
