/*
 * Drives the game's settings popup end to end, using scene objects and a test server.
 * BuildSettings puts the popup, its four tabs and the popups they open into the scene. Show or
 * Opened then fetches the popup actually displayed. Each test then clicks buttons, flips toggles,
 * drags wheels and advances frames before checking widgets, saved preferences and player data. The
 * screen and tab fields are shared state that Opened refills on every show, so a reopened popup is
 * read afresh. Restart resets the frame driver but keeps the persistent data path, so saved
 * settings can be loaded back.
 */
using System;
using System.Linq;
using Helpshift;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SettingsJobsTests : GameTest
{
	/// <summary>
	/// Set by Opened to the popup shown last and its tabs; they stay null until a test shows the
	/// popup.
	/// </summary>
	private GameSettingsScreen screen;
	private GameSettingsProfileTab profile;
	private GameSettingsGiftCodeTab gift;
	private GameSettingsOptionsTab options;
	private GameSettingsHelpTab help;

	private static GUI3DPopup Find(string name)
	{
		return GUI3DPopupManager.Instance.FindPopup(name);
	}

	/// <summary>
	/// Builds one gift-code wheel under the parent. Sprite i is named "digit" plus i, so a sprite's
	/// index in codeSprites equals its digit, which J06 reads back with Array.IndexOf.
	/// </summary>
	private static GiftCodeTabSlot Slot(Component parent)
	{
		return Scene<GiftCodeTabSlot>(s =>
		{
			s.icons = Enumerable.Range(0, 3).Select(i => Scene<Image>(parent: s.iconsContainer)).ToArray();
			s.lines = Enumerable.Range(0, 4).Select(i => Scene<Image>(parent: s.iconsContainer)).ToArray();
			s.codeSprites = Enumerable.Range(0, 10).Select(i => Art("digit" + i)).ToArray();
		}, parent);
	}

	/// <summary>The settings popup with its four tabs and the popups it opens, hidden in the scene until shown.</summary>
	private static void BuildSettings()
	{
		var screen = SceneBuilder.Build<GameSettingsScreen>(GameSettingsScreen.GUI_NAME);
		var profile = Scene<GameSettingsProfileTab>(parent: screen);
		// Four wheels, one per digit of a four-digit code; EnterCode drives wheel i with character
		// i.
		var gift = Scene<GameSettingsGiftCodeTab>(t => t.slots = new[] { Slot(t), Slot(t), Slot(t), Slot(t) }, screen);
		var options = Scene<GameSettingsOptionsTab>(t =>
		{
			// One object per platform group and none for iCloud, so J03 can check that an Android
			// device shows the android group and hides the editor one.
			t.socialButton = new[] { Scene<Button>(parent: t) };
			t.androidButtons = new[] { new GameObject("android") };
			t.gamecenterButtons = new[] { new GameObject("gamecenter") };
			t.iCloudButtons = new GameObject[0];
			t.editorButtons = new[] { new GameObject("editor") };
		}, screen);
		var help = Scene<GameSettingsHelpTab>(parent: screen);
		// This order fixes the indices that Opened casts, Select flips and AssertShown checks: 0
		// profile, 1 gift code, 2 options, 3 help.
		screen.tabs = new GameSettingsTab[] { profile, gift, options, help };
		screen.helpshiftNotificationsCountGUI = new[] { Scene<NotificationIconGUI>(parent: screen) };
		Popups("MessagePopup", "ConfirmationPopup");
		SceneBuilder.Build<ConfirmSyncExistingAccountPopup>();
		SceneBuilder.Build<GetCurrencyPopup>();
		SceneBuilder.Build<GenericPrizeDataScreen>();
		SceneBuilder.Build<ChangeNamePopup>();
		var portrait = SceneBuilder.Build<ChangePortraitPopup>();
		portrait.acceptButtons = new[] { Scene<Button>(parent: portrait) };
	}

	/// <summary>Opens the settings popup as the game does and takes the copy shown, with its tabs.</summary>
	private void Show(bool autoLoginAccount = false)
	{
		GameSettingsScreen.Show(autoLoginAccount);
		Opened();
	}

	private void Opened()
	{
		// The popup is looked up by name and its tabs are cast by index, so a scene built in
		// another order fails here with an invalid cast.
		screen = (GameSettingsScreen)Find(GameSettingsScreen.GUI_NAME);
		profile = (GameSettingsProfileTab)screen.tabs[0];
		gift = (GameSettingsGiftCodeTab)screen.tabs[1];
		options = (GameSettingsOptionsTab)screen.tabs[2];
		help = (GameSettingsHelpTab)screen.tabs[3];
	}

	/// <summary>A click on a tab toggle: the scene's toggle group turns the other toggles off first.</summary>
	private void Select(int tab)
	{
		foreach (var other in screen.tabs.Where((t, i) => i != tab))
		{
			other.toggle.isOn = false;
		}
		screen.tabs[tab].toggle.isOn = true;
	}

	private void AssertShown(int tab)
	{
		// Expects exactly one active tab; for tab 2 the expected sequence is false, false, true,
		// false.
		Assert.Equal(Enumerable.Range(0, 4).Select(i => i == tab), screen.tabs.Select(t => t.gameObject.activeSelf));
	}

	private static void Restart()
	{
		// The path is read before FrameDriver.Reset and written back after it, so loads after the
		// restart use the same place the earlier saves used.
		var path = Application.persistentDataPath;
		FrameDriver.Reset();
		Application.persistentDataPath = path;
	}

	private static void Drag(GiftCodeTabSlot slot, float distance)
	{
		// The distance is split into four equal deltas on the y axis, with a frame after each; for
		// example -270 sends four moves of -67.5.
		slot.OnBeginDrag(new PointerEventData(null));
		for (var i = 0; i < 4; i++)
		{
			slot.OnDrag(new PointerEventData(null) { delta = new Vector2(0f, distance / 4) });
			Frames();
		}
		slot.OnEndDrag(new PointerEventData(null));
	}

	private void EnterCode(string code)
	{
		for (var i = 0; i < code.Length; i++)
		{
			// Digit d moves wheel i by -128 times d, so "1357" drags -128, -384, -640 and -896;
			// the 60 frames after the loop let the wheels settle.
			Drag(gift.slots[i], -128f * (code[i] - '0'));
		}
		Frames(60);
	}

	private static InventoryData Inventory
	{
		get { return GameData.Instance.PlayerData.Inventory; }
	}

	[Fact]
	public void J01_SettingsPersist()
	{
		// Every flag set here must survive the save and restart, while the unset ones must load as
		// false.
		var settings = new GameSettings { skipAnimations = true, disableShake = true, autoBossBattle = true, language = "es-ES", heroesSortingType = SortingHeroesTypes.PowerRating };
		// "a" is added twice and then removed once, and an unknown id is removed; the expected
		// loaded list has neither "a" nor a failure, with "c" before "b".
		foreach (var id in new[] { "a", "b", "a", "c" })
		{
			settings.AddBlockedPlayerId(id);
		}
		settings.RemoveBlockedPlayerId("a");
		settings.RemoveBlockedPlayerId("x");
		settings.SaveSettings();
		// The restart comes before loading, so the values must come from storage and not from
		// memory.
		Restart();

		var loaded = new GameSettings();
		loaded.LoadSettings();
		Assert.True(loaded.skipAnimations && loaded.disableShake && loaded.autoBossBattle);
		Assert.False(loaded.skipCritical || loaded.skipCinematic || loaded.pushNotificationsPermissionRequested);
		Assert.Equal("es-ES", loaded.language);
		Assert.Equal(SortingHeroesTypes.PowerRating, loaded.heroesSortingType);
		Assert.Equal(new[] { "c", "b" }, loaded.chatBlockedPlayers);

		// The start loads them once (example/Program.cs): the game then speaks the saved language.
		GameSettings.Instance.LoadSettings();
		// A Spanish text proves that loading the settings also switched the localization language.
		Assert.Equal("Este código de regalo no existe.", new GUI3DLocalizationTextProxy("GameSettings", "GIFT_CODE_NOT_FOUND").ToString());
	}

	[Fact]
	public void GameSettings_NothingStoredGivesDefaultsAndSavesEnglish()
	{
		// A null language and an empty sort order must be replaced by the defaults en-US and
		// Quality.
		var settings = new GameSettings { language = null, heroesSortingType = SortingHeroesTypes.None };
		settings.LoadSettings();
		Assert.Equal("en-US", settings.language);
		Assert.Equal(SortingHeroesTypes.Quality, settings.heroesSortingType);
		Assert.Empty(settings.chatBlockedPlayers);
		// After the restart, PlayerPrefs still holds "en-US", so loading with nothing stored also
		// wrote the default language back.
		Restart();
		Assert.Equal("en-US", PlayerPrefs.GetString("Language"));
	}

	[Fact]
	public void J02_SettingsPopup()
	{
		StartServer();
		BuildSettings();
		// The result starts at Ok, so reading No later proves the close button ran the callback.
		var result = PopupResult.Ok;
		GUI3DPopupManager.Instance.ShowPopup(GameSettingsScreen.GUI_NAME, (p, r) => result = r, new GameSettingsScreenParameters());
		Opened();
		Assert.Same(screen, GUI3DPopupManager.Instance.CurrentPopup);
		AssertShown(0);
		Assert.Equal("player1", screen.playerIdText.text);

		Select(3);
		AssertShown(3);
		// Nine clicks leave the debug container hidden and the tenth shows it, which pins the
		// threshold at ten.
		for (var i = 0; i < 9; i++)
		{
			screen.debugButton.onClick.Invoke();
		}
		Assert.False(screen.debugContainer.activeSelf);
		screen.debugButton.onClick.Invoke();
		Assert.True(screen.debugContainer.activeSelf);

		// Options is the tab left open before closing, and the popup shown again with
		// autoLoginAccount opens on that tab.
		Select(2);
		screen.closeButton.onClick.Invoke();
		Assert.Equal(PopupResult.No, result);
		Assert.Null(GUI3DPopupManager.Instance.CurrentPopup);

		// Opened again, it is a fresh popup: Options runs the link flow, which the server refuses with no platform account.
		Show(true);
		AssertShown(2);
		Assert.False(screen.debugContainer.activeSelf);
		// The flag reads false once the shown popup has used it.
		Assert.False(screen.AutoLoginAccount);
		Frames(2);
		Assert.False(GameData.Instance.AccountLoginResponseData.synchronizedInCurrentPlatform);
		Assert.Same(screen, GUI3DPopupManager.Instance.CurrentPopup);
		// The reopened popup counts debug clicks from zero again, so ten more are needed.
		for (var i = 0; i < 10; i++)
		{
			screen.debugButton.onClick.Invoke();
		}
		Assert.True(screen.debugContainer.activeSelf);
	}

	[Fact]
	public void J03_OptionsTab()
	{
		Device(RuntimePlatform.Android);
		// The sign-in is set to succeed, so the social button and a later auto-login can complete.
		Social.SignInSucceeds = true;
		StartServer();
		BuildSettings();
		Show();
		Select(2);
		Assert.True(options.androidButtons[0].activeSelf);
		Assert.False(options.editorButtons[0].activeSelf);
		Assert.Equal("Google Play", options.socialText.text);
		Assert.True(options.notLoggedInContainer.activeSelf);

		// English is turned off before Spanish is turned on, as the toggle group would do. The new
		// language applies at once and is already saved, as a fresh GameSettings loads "es-ES".
		options.englishToggle.isOn = false;
		options.spanishToggle.isOn = true;
		Assert.Equal("es-ES", GUI3DLocalization.Instance.GetCurrentLanguage());
		var stored = new GameSettings();
		stored.LoadSettings();
		Assert.Equal("es-ES", stored.language);
		options.spanishToggle.isOn = false;
		options.englishToggle.isOn = true;
		Assert.Equal("en-US", GameSettings.Instance.language);
		Assert.Equal("en-US", GUI3DLocalization.Instance.GetCurrentLanguage());

		options.socialButton[0].onClick.Invoke();
		// Sign-in completes over a few frames, after which the logged-in widgets replace the
		// not-logged-in container.
		Frames(3, 1f);
		Assert.True(SocialChecker.Instance.Authenticated);
		Assert.False(options.notLoggedInContainer.activeSelf);
		Assert.Equal("Player", options.loggedInAsText.text);
		Assert.True(options.signOutButton.gameObject.activeSelf);
		Assert.True(options.linkAcccountButton.gameObject.activeSelf);

		options.signOutButton.onClick.Invoke();
		Assert.False(SocialChecker.Instance.Authenticated);
		Assert.True(options.notLoggedInContainer.activeSelf);

		options.fxVolumeSlider.value = 0.3f;
		Assert.Equal(0.3f, SoundManager.Instance.FxVolume);
		// The first press mutes sound effects and the second unmutes them; then music is muted, so
		// only the music image stays on.
		options.muteFxButton.onClick.Invoke();
		Frames();
		Assert.True(options.mutedFxImage.activeSelf);
		options.muteFxButton.onClick.Invoke();
		options.muteMusicButton.onClick.Invoke();
		Frames();
		Assert.False(options.mutedFxImage.activeSelf);
		Assert.True(options.mutedMusicImage.activeSelf);

		// Closed on this tab and opened again to link the account: the fresh popup signs in and links.
		screen.closeButton.onClick.Invoke();
		Show(true);
		Frames(5, 1f);
		Assert.True(GameData.Instance.AccountLoginResponseData.synchronizedInCurrentPlatform);
		Assert.Equal("Player", GameData.Instance.PlayerData.SquadData.Name);
		Assert.True(options.accountLinkedContainer.activeSelf);
		Assert.False(options.linkAcccountButton.gameObject.activeSelf);
		// After the restart, the volumes kept by ConfigParams are checked.
		Restart();
		Assert.Equal(0.5f, ConfigParams.Instance.FxVolume);
		Assert.Equal(0f, ConfigParams.Instance.MusicVolume);
	}

	[Fact]
	public void OptionsTab_ExistingAccountLinksAfterTwoConfirmations()
	{
		Device(RuntimePlatform.Android);
		Social.SignInSucceeds = true;
		// The server reports that the platform account already owns a squad, so linking asks for
		// confirmation instead of linking at once.
		StartServer().World.ExistingAccount = true;
		BuildSettings();
		Show(true);
		Frames(3, 1f);
		var confirm = Find("ConfirmSyncExistingAccountPopup");
		Assert.True(confirm.gameObject.activeSelf);
		Assert.Equal("This account already has a squad. Do you want to load it on this device?", confirm.messageText.text);
		// Declining the first question leaves the account unlinked.
		confirm.NoButton.onClick.Invoke();
		Frames(2);
		Assert.False(Find("ConfirmSyncExistingAccountPopup").gameObject.activeSelf);
		Assert.False(GameData.Instance.AccountLoginResponseData.synchronizedInCurrentPlatform);

		options.linkAcccountButton.onClick.Invoke();
		Frames();
		// Linking again takes two Yes answers, the second one after a warning about lost progress.
		// After that, the account is linked and the server's squad name "Commander" replaces the
		// local one.
		Find("ConfirmSyncExistingAccountPopup").YesButton.onClick.Invoke();
		confirm = Find("ConfirmSyncExistingAccountPopup");
		Assert.Equal("The progress on this device will be lost. Are you sure?", confirm.messageText.text);
		confirm.YesButton.onClick.Invoke();
		Frames();
		Assert.True(GameData.Instance.AccountLoginResponseData.synchronizedInCurrentPlatform);
		Assert.Equal("Commander", GameData.Instance.PlayerData.SquadData.Name);
		Assert.True(options.accountLinkedContainer.activeSelf);
	}

	[Fact]
	public void J04_ProfileTab()
	{
		StartServer();
		BuildSettings();
		Show();
		Assert.Equal("Commander", profile.playerNameText.text);
		Assert.Equal("5", profile.playerLevelText.text);
		// XP is shown as current and next-level values, and the bar is their percentage: 350 of
		// 1000 gives 35.
		Assert.Equal("350 1000", profile.playerXpText.text);
		Assert.Equal(35f, profile.playerXpProgress.progress);
		Assert.Equal("portrait_knight", profile.playerPortrait.sprite.name);
		Assert.Equal("1250", profile.trophiesText.text);
		// The arena rank shows "..." until one frame lets the server answer with 42.
		Assert.Equal("...", profile.arenaRankText.text);
		Frames();
		Assert.Equal("42", profile.arenaRankText.text);
		Assert.Equal("9", profile.arenaWinsText.text);
		Assert.Equal("4", profile.arenaLossesText.text);
		Assert.Equal("1000", profile.playerPowerRating.text);
		Assert.Equal("Iron Wolves", profile.guildNameText.text);
		Assert.Equal("15400", profile.guildPowerRating.text);

		// Viewing the guild hides the popup and moves the transition manager to the Guild state.
		profile.viewGuildButton.onClick.Invoke();
		Assert.False(screen.gameObject.activeSelf);
		Assert.Equal("Guild", GUI3DManager.Instance.TransitionManager.CurrentState);

		var player = GameData.Instance.PlayerData;
		// The shown level is Level plus one: setting 5 shows "6", and the starting value showed
		// "5", which matches the user-level 4 that the help tab sends.
		player.Level = 5;
		player.HonorPoints = 1300;
		player.Stats.MultiplayerMatchesWon = 10;
		// Showing the popup again refreshes every profile field from the changed player data.
		Show();
		Assert.Equal("6", profile.playerLevelText.text);
		Assert.Equal("1300", profile.trophiesText.text);
		Assert.Equal("10", profile.arenaWinsText.text);
	}

	[Fact]
	public void ProfileTab_UnrankedTopLevelWithoutGuild()
	{
		var server = StartServer();
		// A position of -1 shows "-", and a next-level XP of zero hides the XP text and fills the
		// bar to 100. Without a guild, the guild container is hidden.
		server.World.PvpLeaderboardPosition = -1;
		GameData.Instance.PlayerData.NextLevelXP = 0;
		GameData.Instance.PlayerData.GuildData = null;
		BuildSettings();
		Show();
		Frames();
		Assert.Equal("-", profile.arenaRankText.text);
		Assert.False(profile.playerXpText.gameObject.activeSelf);
		Assert.Equal(100f, profile.playerXpProgress.progress);
		Assert.False(profile.guildContainer.activeSelf);

		// The server's rank changes, but leaving the tab and coming back keeps the shown "-".
		server.World.PvpLeaderboardPosition = 7;
		Select(3);
		Select(0);
		Assert.Equal("-", profile.arenaRankText.text);
	}

	[Fact]
	public void J05_HelpTab()
	{
		Device(RuntimePlatform.IPhonePlayer);
		var sdk = HelpshiftSdk.getInstance();
		// The fake SDK's count, metadata and last screen are reset so the values checked below
		// come from this test.
		sdk.NotificationCount = 2;
		sdk.LastMetadata = null;
		sdk.LastShownScreen = null;
		StartServer();
		BuildSettings();
		Show();
		Assert.Equal("YOUR_HELPSHIFT_IOS_APP_ID", sdk.AppId);
		// The SDK's notification count is copied into the popup's notification icon.
		Assert.Equal("2", screen.helpshiftNotificationsCountGUI[0].countText.text);

		Select(3);
		// Selecting the help tab sends metadata whose user-level is the player's level.
		Assert.Equal(4, (int)sdk.LastMetadata["user-level"]);
		help.conctactSupportButton.onClick.Invoke();
		Assert.Equal("Conversation", sdk.LastShownScreen);
		help.faqButton.onClick.Invoke();
		Assert.Equal("FAQs", sdk.LastShownScreen);
		help.termsOfServiceButton.onClick.Invoke();
		Assert.Equal("http://www.gamestudio.example/terms_of_use.html", Application.LastOpenedURL);
		help.privacyPolicyButton.onClick.Invoke();
		Assert.Equal("http://www.gamestudio.example/privacy.html", Application.LastOpenedURL);
		Assert.Equal("1.0.0", help.versionText.text);
	}

	[Fact]
	public void J06_GiftCode()
	{
		StartServer();
		BuildSettings();
		Show();
		Select(1);
		// At 128 units per digit, these drags settle on 2, 4 and 6: 270, 500 and 780 divided by
		// 128 are about 2.1, 3.9 and 6.1.
		Drag(gift.slots[0], -270f);
		Drag(gift.slots[1], -500f);
		Drag(gift.slots[2], -780f);
		var last = gift.slots[3];
		last.nextButton.onClick.Invoke();
		last.nextButton.onClick.Invoke();
		// The frames after two presses let the wheel move before the third press, and the last
		// wheel then reads 8.
		Frames(15);
		last.nextButton.onClick.Invoke();
		Frames(60);
		Assert.Equal("2468", string.Concat(gift.slots.Select(s => s.Code)));
		var slot = gift.slots[0];
		// A wheel on 2 shows digit 2 in the middle with 1 and 3 beside it; the middle icon is at
		// full height and its neighbours at 0.8.
		Assert.Equal(new[] { 2, 1, 3 }, slot.icons.Select(i => Array.IndexOf(slot.codeSprites, i.sprite)));
		Assert.Equal(1f, slot.icons[0].transform.localScale.y, 2);
		Assert.Equal(0.8f, slot.icons[1].transform.localScale.y, 2);

		// Two claims in the same frame grant the gift only once: gems go from 120 to 170.
		gift.claimButton.onClick.Invoke();
		gift.claimButton.onClick.Invoke();
		Frames();
		Assert.Equal(170, Inventory.GetResourcesAmount(InventoryData.GEMS));
		Assert.Equal(6000, Inventory.GetResourcesAmount(InventoryData.GOLD));
		Assert.Equal("GenericPrizeDataScreen", GUI3DPopupManager.Instance.CurrentPopup.name);
		// Each prize has its own screen, and the OK button moves on to the next one until none is
		// left.
		GUI3DPopupManager.Instance.CurrentPopup.OkButton.onClick.Invoke();
		Assert.Equal("GenericPrizeDataScreen", GUI3DPopupManager.Instance.CurrentPopup.name);
		GUI3DPopupManager.Instance.CurrentPopup.OkButton.onClick.Invoke();
		Assert.False(Find("GenericPrizeDataScreen").gameObject.activeSelf);
		Assert.False(ShowPrizesManager.Instance.IsShowPrizesInProgress);
		Frames(2);
		// No message appeared, so the second click did not report an error.
		Assert.False(Find("MessagePopup").gameObject.activeSelf);

		// A later claim of the same code shows the already-claimed message.
		gift.claimButton.onClick.Invoke();
		Frames();
		var message = Find("MessagePopup");
		Assert.True(message.gameObject.activeSelf);
		Assert.Equal("You have already claimed this gift code.", message.messageText.text);

		// A wheel reset after scrolling stays at zero
		slot.Init();
		Frames(60);
		Assert.Equal(0, slot.Code);
	}

	[Theory]
	[InlineData("1357", "This gift code has already been used.")]
	[InlineData("9009", "This gift code does not exist.")]
	public void GiftCode_FailedClaimShowsItsMessage(string code, string text)
	{
		StartServer();
		BuildSettings();
		Show();
		Select(1);
		EnterCode(code);
		gift.claimButton.onClick.Invoke();
		Frames();
		var message = Find("MessagePopup");
		Assert.True(message.gameObject.activeSelf);
		Assert.Equal(text, message.messageText.text);
		// A failed claim leaves gems at the starting 120.
		Assert.Equal(120, Inventory.GetResourcesAmount(InventoryData.GEMS));
	}

	[Theory]
	[InlineData(0f, 0)]
	[InlineData(-384f, 3)]
	[InlineData(-1200f, 9)]
	[InlineData(-1300f, 0)]
	[InlineData(256f, 8)]
	[InlineData(70f, 9)]
	public void GiftCodeTabSlot_CodeFromWheelPosition(float y, int code)
	{
		// The cases fit rounding the position to the nearest 128-unit step, taken modulo 10. -1200
		// is 9.4 steps and gives 9. -1300 is 10.2 steps and wraps to 0. Positive 256 is 2 steps
		// and gives 10 minus 2, which is 8. Positive 70 rounds to 1 step and gives 9.
		var slot = Slot(null);
		slot.iconsContainer.localPosition = new Vector3(0f, y, 0f);
		Assert.Equal(code, slot.Code);
	}

	[Fact]
	public void J07_ChangeName()
	{
		StartServer();
		BuildSettings();
		Show();
		ChangeNamePopup popup = null;
		// Opens the popup through the profile tab and keeps the instance shown, so each later Open
		// checks the current popup.
		void Open()
		{
			profile.changeNameButton.onClick.Invoke();
			popup = (ChangeNamePopup)Find(ChangeNamePopup.GUI_NAME);
		}
		GUI3DPopup Confirmation() => Find("ConfirmationPopup");
		var squad = GameData.Instance.PlayerData.SquadData;
		Open();
		Frames();
		Assert.Equal("Commander", popup.nameField.text);
		Assert.Equal("1", popup.tokensAmountText.text);
		Assert.Equal("100", popup.gemsCostText.text);
		// Both buttons stay disabled, and the field keeps its italic style, until the name differs
		// from the current one.
		Assert.False(popup.useButton.interactable || popup.buyButton.interactable);
		Assert.Equal(FontStyle.Italic, popup.nameField.textComponent.fontStyle);

		popup.nameField.text = "Hero";
		Frames();
		Assert.True(popup.useButton.interactable && popup.buyButton.interactable);
		Assert.Equal(FontStyle.Normal, popup.nameField.textComponent.fontStyle);
		popup.useButton.onClick.Invoke();
		Assert.Equal("Change your squad name to Hero?", Confirmation().messageText.text);
		// Declining keeps the popup open and the name unchanged.
		Confirmation().NoButton.onClick.Invoke();
		Frames();
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("Commander", squad.Name);
		popup.useButton.onClick.Invoke();
		Confirmation().YesButton.onClick.Invoke();
		Assert.False(popup.gameObject.activeSelf);
		Frames(2);
		Assert.Equal("Hero", squad.Name);
		Assert.Equal("Hero", profile.playerNameText.text);
		// The first rename spends the only token.
		Assert.Equal(0, Inventory.GetResourcesAmount("changeNameToken"));

		Open();
		popup.nameField.text = "Zed";
		Frames();
		// With no token left, only buying is possible, and it costs 100 gems: 120 becomes 20.
		Assert.False(popup.useButton.interactable);
		Assert.True(popup.buyButton.interactable);
		popup.buyButton.onClick.Invoke();
		Confirmation().YesButton.onClick.Invoke();
		Frames();
		Assert.Equal("Zed", squad.Name);
		Assert.Equal(20, Inventory.GetResourcesAmount(InventoryData.GEMS));

		Open();
		popup.nameField.text = "Max";
		// With 20 gems against a cost of 100, buying opens the currency popup and no confirmation.
		popup.buyButton.onClick.Invoke();
		Assert.True(Find("GetCurrencyPopup").gameObject.activeSelf);
		Assert.False(Confirmation().gameObject.activeSelf);
	}

	[Fact]
	public void J08_ChangePortrait()
	{
		StartServer();
		BuildSettings();
		Show();
		profile.changePlayerPortraitButton.onClick.Invoke();
		var popup = (ChangePortraitPopup)Find(ChangePortraitPopup.GUI_NAME);
		var items = MasterList<PlayerPortraitsMasterList, PlayerPortraitEntry>.Instance.Entries.Select(popup.portraitsScrollList.GetItemFromDataItem).ToArray();
		Assert.Equal(3, items.Length);
		Assert.Equal("portrait_mage", items[1].image.sprite.name);
		// The current portrait starts selected. Clicking the second item twice leaves it selected
		// rather than toggling it off.
		Assert.Equal(new[] { true, false, false }, items.Select(i => i.selectedContainer.activeSelf));
		items[1].button.onClick.Invoke();
		items[1].button.onClick.Invoke();
		Assert.Equal(new[] { false, true, false }, items.Select(i => i.selectedContainer.activeSelf));

		// Accepting closes the popup, stores the chosen portrait's id and updates the profile
		// image at once.
		popup.acceptButtons[0].onClick.Invoke();
		Assert.False(popup.gameObject.activeSelf);
		Assert.Equal("portrait2", GameData.Instance.PlayerData.SquadData.PortraitId);
		Assert.Equal("portrait_mage", profile.playerPortrait.sprite.name);
	}
}
