using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tooltip with a title and a text, the popup "TooltipScreen".
/// </summary>
public class TooltipScreen : GUI3DPopup
{
	/// <summary>
	/// Opens at the middle of anchor's top or bottom edge (as position says) moved by offset, in the
	/// anchor's own units; its OK, Yes and No buttons show only with hasButtons.
	/// </summary>
	public static void Show(RectTransform anchor, TooltipPosition position, Vector2 offset, string text, string title, bool hasButtons)
	{
		GUI3DPopup tooltip = GUI3DPopupManager.Instance.ShowPopup("TooltipScreen", text, title, null, null, null);
		Rect rect = anchor.rect;
		Vector3 edge = new Vector3(rect.center.x, position == TooltipPosition.Top ? rect.yMax : rect.yMin, 0f);
		tooltip.transform.position = anchor.TransformPoint(edge + offset);
		foreach (Button button in new[] { tooltip.OkButton, tooltip.YesButton, tooltip.NoButton })
		{
			if (button)
			{
				button.gameObject.SetActive(hasButtons);
			}
		}
	}
}
