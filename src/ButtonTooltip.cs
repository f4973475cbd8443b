/*
 * Shows a localized tooltip anchored to the sibling Button's RectTransform whenever that button is
 * clicked. The text and title are looked up again on every click rather than kept.
 */
using UnityEngine;

using UnityEngine.UI;

public class ButtonTooltip : MonoBehaviour
{
	public string textId;

	public string titleId;

	public string textXML = "Tooltip";

	public string titleXML = "Tooltip";

	public TooltipPosition tooltipPosition;

	public Vector2 offset = Vector2.zero;

	private RectTransform buttonTransform;

	public void Awake()
	{
		Button button = gameObject.GetComponent<Button>();
		// Without a Button, no listener is added and the tooltip never appears, but the
		// localization checks below still run.
		if (button)
		{
			button.onClick.AddListener(ShowTooltip);
			buttonTransform = button.GetComponent<RectTransform>();
		}
		if (GUI3DLocalization.Instance.GetText(textXML, textId) == string.Empty)
		{
			Debug.LogError("Missing text in button tooltip " + textXML + "." + textId);
		}
		if (GUI3DLocalization.Instance.GetText(titleXML, titleId) == string.Empty)
		{
			Debug.LogError("Missing title in button tooltip " + titleXML + "." + titleId);
		}
	}

	private void ShowTooltip()
	{
		TooltipScreen.Show(buttonTransform, tooltipPosition, offset, GUI3DLocalization.Instance.GetText(textXML, textId), GUI3DLocalization.Instance.GetText(titleXML, titleId), hasButtons: false);
	}
}
