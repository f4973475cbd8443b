using UnityEngine;

/// <summary>
/// A badge with a count; hidden when the count is zero.
/// </summary>
public class NotificationIconGUI : MonoBehaviour
{
	public GUI3DText countText;

	public void Show(int count)
	{
		gameObject.SetActive(count > 0);
		countText.SetTags(count);
	}
}
