/*
 * Settings popup that hosts several tabs and shows only those whose toggle is on. Show builds the
 * parameters and opens the popup. OnGui3DInit reads them, selecting the options tab when
 * auto-login was requested and keeping the flag for that tab to read and clear. It also displays
 * the player id, keeps the notification counters current, and reveals a debug panel after repeated
 * taps.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettingsScreenParameters : GUI3DPopupParameters
{
	public bool autoLoginAccount = false;
}

public class GameSettingsScreen : GUI3DPopupWithParameters<GameSettingsScreenParameters>
{
	public static string GUI_NAME = "GameSettings";

	public Button closeButton;

	public GameSettingsTab[] tabs;

	/* Debug */
	public Button debugButton;
	public GameObject debugContainer;
	public GUI3DText playerIdText;

	public NotificationIconGUI [] helpshiftNotificationsCountGUI;

	private int debugClicks;
	private bool autoLoginAccount = false;

	/// <summary>
	/// Used as indices into tabs, so the tabs array must follow this order.
	/// </summary>
	private enum Tabs
	{
		Profile,
		GiftCode,
		Options,
		Help
	}
	
	public bool AutoLoginAccount
	{
		get{ return autoLoginAccount; }
	}

	protected override void OnAwake()
	{
		closeButton.onClick.AddListener(OnCloseButtonClick);

		debugButton.onClick.AddListener(OnDebugButtonClick);

		for(int i = 0; i < tabs.Length; i++)
		{
			tabs[i].toggle.onValueChanged.AddListener(OnTabToggleClicked);
			tabs[i].Init(this);
		}
	}
	
	/// <summary>
	/// Only the on event acts. It then shows every tab whose toggle is on and hides all the others.
	/// </summary>
	private void OnTabToggleClicked(bool clicked)
	{
		if(clicked)
		{
			for(int i = 0; i < tabs.Length; i++)
			{
				if(tabs[i].toggle.isOn)
				{
					tabs[i].Show();
				}
				else
				{
					tabs[i].Hide();
				}
			}
		}
	}

	protected override void OnGui3DInit(GameSettingsScreenParameters parameters)
	{
		autoLoginAccount = parameters.autoLoginAccount;

		int activeTab = 0;
		if(parameters.autoLoginAccount)
		{
			activeTab = (int)Tabs.Options;
		}
		
		for(int i = 0; i < tabs.Length; i++)
		{
			tabs[i].toggle.isOn = (i == activeTab);		
		}
		// Called directly because setting isOn to its current value fires no event, and the shown
		// tab must still be refreshed.
		OnTabToggleClicked(true);

		debugContainer.SetActive(false);

		playerIdText.SetTags(GameData.Instance.PlayerData.PlayerId);

		UpdateHelpshiftNotificationsCount();
	}

	private void UpdateHelpshiftNotificationsCount()
	{
		HelpshiftSDK.Instance.UpdateNotificationsCount();
		if(helpshiftNotificationsCountGUI != null)
		{
			for(int i = 0; i < helpshiftNotificationsCountGUI.Length; i++)
			{
				helpshiftNotificationsCountGUI[i].Show(HelpshiftSDK.Instance.NotificationsCount);
			}
		}
	}

	private void OnCloseButtonClick()
	{
		Close(PopupResult.No);
	}

	private void OnDebugButtonClick()
	{
		debugClicks ++;
		// The panel appears on exactly the tenth tap.
		if(debugClicks == 10)
		{
			debugContainer.SetActive(true);
		}
	}

	public void ClearAutoLoginAccount()
	{
		autoLoginAccount = false;
	}

	public void Update()
	{
		if(helpshiftNotificationsCountGUI != null)
		{
			for(int i = 0; i < helpshiftNotificationsCountGUI.Length; i++)
			{
				helpshiftNotificationsCountGUI[i].Show(HelpshiftSDK.Instance.NotificationsCount);
			}
		}
	}

	public static void Show(bool autoLoginAccount = false)
	{
		GameSettingsScreenParameters parameters = new GameSettingsScreenParameters();
		parameters.autoLoginAccount = autoLoginAccount;
		GUI3DPopupManager.Instance.ShowPopup(GUI_NAME, parameters);
	}
}
