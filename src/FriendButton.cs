/*
 * Fills one pooled friend row from its FriendData. The name goes into the text tags, and a HeroGUI
 * created once per row shows the friend's hero, or is hidden when there is none. Each fill clears
 * the selected highlight, which SetSelected then switches on demand.
 */
using UnityEngine;

public class FriendButton : GUI3DScrollListItem<FriendData>
{
	public GUI3DText friendName;
	public HeroGUI heroGUIprefab;
	public Transform heroGUIContainer;
	public GameObject selectedContainer;

	private HeroGUI heroGUI;

	protected override void OnInit()
	{
		if (friendName)
		{
			friendName.SetTags(dataItem.name);
		}

		if (heroGUIContainer)
		{
			// The hero view is built only on the first fill and reused afterwards. It is centred
			// in its container by matching anchors, pivot and zero position.
			if (!heroGUI)
			{
				heroGUI = Instantiate(heroGUIprefab.gameObject).GetComponent<HeroGUI>();
				heroGUI.transform.SetParent(heroGUIContainer);
				heroGUI.transform.localRotation = Quaternion.identity;
				heroGUI.transform.localScale = Vector3.one;
				heroGUI.GetComponent<RectTransform>().anchorMin = Vector2.one * 0.5f;
				heroGUI.GetComponent<RectTransform>().anchorMax = Vector2.one * 0.5f;
				heroGUI.GetComponent<RectTransform>().pivot = Vector2.one * 0.5f;
				heroGUI.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			}

			if (dataItem.hero != null)
			{
				heroGUI.gameObject.SetActive(true);
				heroGUI.Init(dataItem.hero, null);
			}
			else
			{
				heroGUI.gameObject.SetActive(false);
			}
		}

		SetSelected(false);
	}

	public void SetSelected(bool selected = true)
	{
		if (selectedContainer)
		{
			selectedContainer.gameObject.SetActive(selected);
		}
	}
}
