/*
 * Runs the options tab of the settings screen: volume and mute controls, language toggles,
 * platform social buttons, and linking the game account to the platform login. OnInit wires every
 * control once. OnShow refreshes the display; when the screen was opened with the auto-login flag,
 * it also starts authentication and then account linking. Authentication and server calls are
 * asynchronous and share waitingServer and waitingServerPopup, so only one request runs at a time.
 * Each response handler closes the waiting popup before it acts on the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettingsOptionsTab : GameSettingsTab
{
	public Slider fxVolumeSlider;
	public Slider musicVolumeSlider;
	public Button muteFxButton;
	public Button muteMusicButton;
	public GameObject mutedFxImage;
	public GameObject mutedMusicImage;

	public Button[] socialButton;
	public GameObject[] androidButtons;
	public GameObject[] gamecenterButtons;
	public GameObject[] iCloudButtons;
	public GameObject[] editorButtons;
	public GUI3DText socialText;

	public GUI3DText currentLanguageText;
	public Button changeLanguageButton;

	public Button linkAcccountButton;
	public GameObject accountLinkedContainer;
	public GUI3DText loggedInAsText;
	public GameObject notLoggedInContainer;
	public Button signOutButton;

	public Toggle englishToggle;
	public Toggle spanishToggle;

	/// <summary>
	/// True while an authentication or server request is pending. The click handlers return early
	/// while it is set, and each response handler clears it.
	/// </summary>
	private bool waitingServer;
	private GUI3DPopup waitingServerPopup;

	/// <summary>
	/// Validation response kept between the two confirmation popups so that both show the same
	/// account data.
	/// </summary>
	private ValidateSyncAccountResponseData syncToAccountData;

	/* Initialization */
	protected override void OnInit()
	{
		muteFxButton.onClick.AddListener(OnFxMuteButtonClick);
		muteMusicButton.onClick.AddListener(OnMusicMuteButtonClick);
		fxVolumeSlider.onValueChanged.AddListener(OnFxVolumeChange);
		musicVolumeSlider.onValueChanged.AddListener(OnMusicVolumeChange);
		signOutButton.onClick.AddListener(OnSignOutButtonClick);

		// The listeners are already attached, so if this assignment changes the slider value it
		// runs OnFxVolumeChange, which writes the same volume back and saves the settings.
		fxVolumeSlider.value = SoundManager.Instance.FxVolume;
		musicVolumeSlider.value = SoundManager.Instance.MusicVolume;

		for(int i = 0; i < socialButton.Length; i++)
		{
			socialButton[i].onClick.AddListener(OnSocialButtonClick);
		}

		linkAcccountButton.onClick.AddListener(OnLinkAccountButtonClick);

		englishToggle.onValueChanged.AddListener(OnEnglishToggleClicked);
		spanishToggle.onValueChanged.AddListener(OnSpanishToggleClicked);
	}

	/* Visibility */
	protected override void OnShow()
	{
		Update();
		UpdateSocial();

		// tabData is the owning GameSettingsScreen. Its flag is cleared before acting, so the
		// auto-login flow runs only on the first show after opening and not on every tab switch.
		if(tabData.AutoLoginAccount)
		{
			tabData.ClearAutoLoginAccount();

			if(!SocialChecker.Instance.Authenticated)
			{
				// The editor has no platform login, so it is treated as a successful
				// authentication and goes straight on to linking.
				if(Application.isEditor)
				{
					OnAutoLoginAuthenticated(true);
				}
				else
				{
					waitingServer = true;
					waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");
					SocialChecker.Instance.Authenticate(OnAutoLoginAuthenticated);
				}
			}
			else
			{
				OnLinkAccountButtonClick();
			}
		}

		// Turning a toggle on here fires its handler, which returns early when GameSettings
		// already holds that language, so nothing is saved or reloaded.
		if(GUI3DLocalization.Instance.GetCurrentLanguage() == "en-US")
		{
			englishToggle.isOn = true;
		}
		else if(GUI3DLocalization.Instance.GetCurrentLanguage() == "es-ES")
		{
			spanishToggle.isOn = true;
		}
	}

	/// <summary>
	/// Runs the shared authentication handling first. It continues into account linking only on
	/// success, and only if the tab still exists.
	/// </summary>
	private void OnAutoLoginAuthenticated(bool res)
	{
		OnSocialAuthenticated(res);
		if(res && this)
		{
			OnLinkAccountButtonClick();
		}
	}

	/// <summary>
	/// Shows the button set for the current platform. On iPhone this is the iCloud set when iCloud
	/// is authenticated and the Game Center set otherwise; the Android and editor sets depend only
	/// on the platform. A non-empty account alias counts as logged in. In that state the link
	/// button shows until the account is synchronized on this platform, and the linked marker shows
	/// after that.
	/// </summary>
	private void UpdateSocial()
	{
		for(int i = 0; i < iCloudButtons.Length; i++)
		{
			iCloudButtons[i].SetActive(Application.platform == RuntimePlatform.IPhonePlayer && ICloudManager.Instance.Authenticated);
		}
		for(int i = 0; i < gamecenterButtons.Length; i++)
		{
			gamecenterButtons[i].SetActive(Application.platform == RuntimePlatform.IPhonePlayer && !ICloudManager.Instance.Authenticated);
		}
		for(int i = 0; i < androidButtons.Length; i++)
		{
			androidButtons[i].SetActive(Application.platform == RuntimePlatform.Android);
		}
		for(int i = 0; i < editorButtons.Length; i++)
		{
			editorButtons[i].SetActive(Application.isEditor);
		}
		socialText.SetTags(PlatformLoginData.Instance.GetPlatformName());

		bool synchonizedInCurrentPlatform = GameData.Instance.AccountLoginResponseData.synchronizedInCurrentPlatform;

		string playerAliasId = PlatformLoginData.Instance.GetAccountAliasId();
		string socialUsername = PlatformLoginData.Instance.GetPlatformUserName();
		if(!string.IsNullOrEmpty(playerAliasId))
		{
			notLoggedInContainer.SetActive(false);
			// Sign-out is offered only where the current platform allows logging out.
			signOutButton.gameObject.SetActive(SocialChecker.Instance.CurrentPlatformAllowsLogout());
			loggedInAsText.gameObject.SetActive(true);
			if(Application.platform == RuntimePlatform.IPhonePlayer && ICloudManager.Instance.Authenticated)
			{
				loggedInAsText.SetTags("iCloud");
			}
			else
			{
				loggedInAsText.SetTags(socialUsername);
			}

			linkAcccountButton.gameObject.SetActive(!synchonizedInCurrentPlatform);
			accountLinkedContainer.SetActive(synchonizedInCurrentPlatform);
		}
		else
		{
			notLoggedInContainer.SetActive(true);
			signOutButton.gameObject.SetActive(false);
			loggedInAsText.gameObject.SetActive(false);
			linkAcccountButton.gameObject.SetActive(false);
			accountLinkedContainer.SetActive(false);
		}
	}

	/// <summary>
	/// Mute works through the slider: setting its value fires OnFxVolumeChange, which applies and
	/// saves the volume. Unmuting always restores 0.5, not the previous level.
	/// </summary>
	private void OnFxMuteButtonClick()
	{
		if(SoundManager.Instance.FxVolume != 0f)
		{
			fxVolumeSlider.value = 0f;
		}
		else
		{
			fxVolumeSlider.value = 0.5f;
		}
	}
	private void OnMusicMuteButtonClick()
	{
		if(SoundManager.Instance.MusicVolume != 0f)
		{
			musicVolumeSlider.value = 0f;
		}
		else
		{
			musicVolumeSlider.value = 0.5f;
		}
	}

	/// <summary>
	/// Saves on every value change, so a slider drag saves once per intermediate value.
	/// </summary>
	private void OnFxVolumeChange(float volume)
	{
		SoundManager.Instance.FxVolume = volume;
		ConfigParams.Instance.SaveSettings();
	}
	private void OnMusicVolumeChange(float volume)
	{
		SoundManager.Instance.MusicVolume = volume;
		ConfigParams.Instance.SaveSettings();
	}

	/// <summary>
	/// The mute icons follow the actual volumes, not the buttons. OnShow calls this so they are
	/// correct as soon as the tab appears.
	/// </summary>
	private void Update()
	{
		mutedFxImage.SetActive(SoundManager.Instance.FxVolume == 0f);
		mutedMusicImage.SetActive(SoundManager.Instance.MusicVolume == 0f);
	}

	/// <summary>
	/// In the editor this only logs. When not authenticated, it starts authentication behind a
	/// waiting popup. Once authenticated, it opens the achievements UI and has the social checker
	/// watch for a logout.
	/// </summary>
	private void OnSocialButtonClick()
	{
		if(waitingServer)
		{
			return;
		}
		if(Application.isEditor)
		{
			Debug.Log("Social button clicked, but it does nothing in the editor");
			return;
		}

		if(!SocialChecker.Instance.Authenticated)
		{
			waitingServer = true;
			waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");
			SocialChecker.Instance.Authenticate(OnSocialAuthenticated);
		}
		else
		{
			Social.ShowAchievementsUI();
			SocialChecker.Instance.ActivateCheckLogOut();
		}
	}
	/// <summary>
	/// Shared completion for both authentication paths. The waiting popup is closed whatever the
	/// result; on success, social features are enabled and refreshed. The this-check skips the UI
	/// refresh if the tab was destroyed while waiting.
	/// </summary>
	private void OnSocialAuthenticated(bool res)
	{
		waitingServer = false;
		if(waitingServerPopup)
		{
			waitingServerPopup.Close(PopupResult.Cancel, true);
			waitingServerPopup = null;
		}
		if(res)
		{
			SocialChecker.Instance.SocialEnabled = true;
			GamePlatform.Instance.UpdateEverything();
			if(this)
			{
				UpdateSocial();
			}
		}
	}
	/* Account linking */
	private void OnLinkAccountButtonClick()
	{
		// The server first checks whether the platform login already belongs to another game
		// account.
		if(waitingServer)
		{
			return;
		}
		waitingServer = true;
		waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");
		GameServer.Instance.ValidateSyncAccount(OnValidateSyncAccountResponse);
	}
	private void OnValidateSyncAccountResponse(bool res, ValidateSyncAccountResponseData response)
	{
		waitingServer = false;
		if(waitingServerPopup)
		{
			waitingServerPopup.Close(PopupResult.Cancel, true);
			waitingServerPopup = null;
		}
		// A failed request or a non-OK status ends the flow; only the waiting popup is closed.
		if(res && response.status == ValidateSyncAccountResponseData.Status.OK)
		{
			syncToAccountData = response;
			// For a new link the sync starts at once, sending the platform user name if there is
			// one and an empty string otherwise. An existing account instead needs two
			// confirmation popups in a row.
			if(!response.existingAccount)
			{
				waitingServer = true;
				waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");
				if(PlatformLoginData.Instance.HasPlatformUserName())
				{
					GameServer.Instance.SyncAccount(PlatformLoginData.Instance.GetPlatformUserName(), OnSyncAccountResponse);
				}
				else
				{
					GameServer.Instance.SyncAccount(string.Empty, OnSyncAccountResponse);
				}
			}
			else
			{
				ConfirmSyncExistingAccountPopup.Show(true, syncToAccountData, OnFirstConfirmPopupClosed);
			}
		}
	}
	private void OnFirstConfirmPopupClosed(GUI3DPopup popup, PopupResult result)
	{
		// Yes on the first confirmation opens the second; any other result abandons linking.
		if(result == PopupResult.Yes)
		{
			ConfirmSyncExistingAccountPopup.Show(false, syncToAccountData, OnSecondConfirmPopupClosed);
		}
	}
	private void OnSecondConfirmPopupClosed(GUI3DPopup popup, PopupResult result)
	{
		if(result == PopupResult.Yes)
		{
			waitingServer = true;
			waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");
			// Linking onto an existing account always sends an empty name.
			GameServer.Instance.SyncAccount(string.Empty, OnSyncAccountResponse);
		}
	}
	private void OnSyncAccountResponse(bool res, bool sync)
	{
		waitingServer = false;
		if(waitingServerPopup)
		{
			waitingServerPopup.Close(PopupResult.Cancel, true);
			waitingServerPopup = null;
		}
		// The login section is redrawn only when the call succeeded and the server reports the
		// account as synchronized.
		if(res && sync)
		{
			UpdateSocial();
		}
	}
	private void OnConfirmSyncNameChange(GUI3DPopup popup, PopupResult res)
	{
		if(res == PopupResult.Yes)
		{
			GameServer.Instance.SyncAccount(PlatformLoginData.Instance.GetPlatformUserName(), OnSyncAccountResponse);
		}
		else
		{
			GameServer.Instance.SyncAccount(string.Empty, OnSyncAccountResponse);
		}
	}
	/// <summary>
	/// Ignored while a request is pending and in the editor. Signs out only when currently
	/// authenticated, then redraws the login section.
	/// </summary>
	private void OnSignOutButtonClick()
	{
		if(waitingServer)
		{
			return;
		}
		if(Application.isEditor)
		{
			Debug.Log("Sign out button clicked, but it does nothing in the editor");
			return;
		}

		if(SocialChecker.Instance.Authenticated)
		{
			SocialChecker.Instance.SignOut();
			UpdateSocial();
		}
	}

	private void OnEnglishToggleClicked(bool isOn)
	{
		// Only the on event acts, so switching toggles does not also run this for the toggle
		// turning off. Returning early when the language is unchanged avoids a redundant save and
		// language reload.
		if(isOn)
		{
			if(GameSettings.Instance.language == "en-US")
			{
				return;
			}

			GameSettings.Instance.language = "en-US";
			GameSettings.Instance.SaveSettings ();
			GUI3DLocalization.Instance.SetCurrentLanguage (GameSettings.Instance.language);
		}		
	}

	private void OnSpanishToggleClicked(bool isOn)
	{		
		if(isOn)
		{
			if(GameSettings.Instance.language == "es-ES")
			{
				return;
			}

			GameSettings.Instance.language = "es-ES";			
			GameSettings.Instance.SaveSettings ();
			GUI3DLocalization.Instance.SetCurrentLanguage (GameSettings.Instance.language);
		}		
	}
}
