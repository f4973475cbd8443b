/*
 * Screen holding the friend tabs: each tab's toggle decides which tab is shown, and the back
 * button runs the "Back" transition.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendScreen : GUI3DScreen
{
	public static string GUI_ID = "Friend";

	public Button backButton;
	public FriendTab[] tabs;

	protected override void OnAwake()
	{
		backButton.onClick.AddListener(OnBackButtonClick);

		for (var i = 0; i < tabs.Length; i++)
		{
			tabs[i].toggle.onValueChanged.AddListener(OnTabToggleClicked);
			tabs[i].Init();
		}
	}

	private void OnTabToggleClicked(bool clicked)
	{
		// Only the event that switches a toggle on acts. It then rescans all tabs, so the
		// switch-off event needs no handling.
		if (clicked)
		{
			for (var i = 0; i < tabs.Length; i++)
			{
				if (tabs[i].toggle.isOn)
				{
					tabs[i].Show(this);
				}
				else
				{
					tabs[i].Hide();
				}
			}
		}
	}

	protected override void OnGui3DInit()
	{
		FriendTab toggled = null;
		for (var i = 0; i < tabs.Length; i++)
		{
			if (tabs[i].toggle.isOn)
			{
				toggled = tabs[i];
				break;
			}
		}

		if (toggled == null)
		{
			// Setting isOn raises onValueChanged, which shows the first tab through
			// OnTabToggleClicked; tabs must not be empty.
			tabs[0].toggle.isOn = true;
		}
		else
		{
			toggled.Show(this);
		}
	}

	private void OnBackButtonClick()
	{
		MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.ExecuteTransition("Back", null, false, null);
	}
}
