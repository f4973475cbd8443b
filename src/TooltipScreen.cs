using UnityEngine;

/// <summary>
/// A tooltip with a title and a text, the popup "TooltipScreen".
/// </summary>
public class TooltipScreen : GUI3DPopup
{
	/// <summary>
	/// Where it opens (anchor, position, offset) and its buttons are left to the popup's own layout.
	/// </summary>
	public static void Show(RectTransform anchor, TooltipPosition position, Vector2 offset, string text, string title, bool hasButtons)
	{
		GUI3DPopupManager.Instance.ShowPopup("TooltipScreen", text, title, null, null, null);
	}
}
