/*
 * Drives the menu screens (friends, team, missions, vault and prize display) through their UI
 * controls against a started fake server. Asserts cover both the widgets shown and the resulting
 * player data. Helpers build each screen with SceneBuilder, supply the prefabs, pools, tab lists
 * and text fields the scene would otherwise provide, and enter the screen through a named
 * GUI3DManager transition. The Player, State, Current and Gems properties read shared singletons
 * to keep asserts short. Server replies and popups appear only after Frames advances the loop, so
 * tests interleave clicks with frame steps and check WaitingServer popups in between.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenJobsTests : GameTest
{
	/// <summary>
	/// These screen fields stay null until OpenFriends, OpenTeam or OpenMissions builds the
	/// matching screen.
	/// </summary>
	private FriendScreen friends;
	private FriendListTab listTab;
	private FriendFindTab findTab;
	private FriendRequestsTab requestsTab;
	private TeamScreen team;
	private MissionsScreen missions;

	private static PlayerData Player
	{
		get { return GameData.Instance.PlayerData; }
	}

	/// <summary>
	/// State is the current transition-state name, such as "Team" or "Friend".
	/// </summary>
	private static string State
	{
		get { return GUI3DManager.Instance.TransitionManager.CurrentState; }
	}

	/// <summary>
	/// Current is the topmost popup, or null when none is open.
	/// </summary>
	private static GUI3DPopup Current
	{
		get { return GUI3DPopupManager.Instance.CurrentPopup; }
	}

	private static int Gems
	{
		get { return Player.Inventory.GetResourcesAmount(InventoryData.GEMS); }
	}

	/// <summary>
	/// Settings are loaded first so the screen reads the saved hero sorting type. The hero-view and
	/// offer-button prefabs are deactivated, and a Pool named after the offer prefab hands out its
	/// copies. The screen must be active before the GoTeam transition.
	/// </summary>
	private void OpenTeam()
	{
		GameSettings.Instance.LoadSettings();
		team = SceneBuilder.Build<TeamScreen>(TeamScreen.GUI_NAME);
		team.heroList.heroViewPrefab.gameObject.SetActive(false);
		team.offerButtonPrefab.gameObject.SetActive(false);
		new GameObject(team.offerButtonPrefab.name).AddComponent<Pool>().prefab = team.offerButtonPrefab.gameObject;
		team.gameObject.SetActive(true);
		GUI3DManager.Instance.ExecuteTransition("GoTeam");
	}

	private string[] Heroes
	{
		// Avatar ids of the hero views in display order.
		get { return team.heroList.HeroViews.Select(view => view.Hero.AvatarId).ToArray(); }
	}

	private string[] Offers
	{
		get { return team.offerButtonsContainer.GetComponentsInChildren<TeamOfferButton>().Select(offer => offer.ShopEntry.Id).ToArray(); }
	}

	/// <summary>
	/// The three tabs are built as children of the friend screen, and their array order (list,
	/// find, requests) is the order the screen uses. GoTeam runs first so that the back button
	/// later returns to "Team".
	/// </summary>
	private void OpenFriends()
	{
		friends = SceneBuilder.Build<FriendScreen>(FriendScreen.GUI_ID);
		listTab = SceneBuilder.Build<FriendListTab>("List", friends.transform);
		findTab = SceneBuilder.Build<FriendFindTab>("Find", friends.transform);
		requestsTab = SceneBuilder.Build<FriendRequestsTab>("Requests", friends.transform);
		friends.tabs = new FriendTab[] { listTab, findTab, requestsTab };
		GUI3DManager.Instance.ExecuteTransition("GoTeam");
		GUI3DManager.Instance.ExecuteTransition("GoFriends");
	}

	/// <summary>
	/// Switches tabs through the toggles only, turning the old one off before the new one on.
	/// </summary>
	private static void Tab(FriendTab from, FriendTab to)
	{
		from.toggle.isOn = false;
		to.toggle.isOn = true;
	}

	/// <summary>
	/// Rows returns the data-item names of rows of type T in display order. Row throws unless
	/// exactly one row has the given name.
	/// </summary>
	private static string[] Rows<T>(Component list) where T : GUI3DScrollListItem<FriendData>
	{
		return list.GetComponentsInChildren<T>().Select(row => row.dataItem.name).ToArray();
	}

	private static T Row<T>(Component list, string name) where T : GUI3DScrollListItem<FriendData>
	{
		return list.GetComponentsInChildren<T>().Single(row => row.dataItem.name == name);
	}

	[Fact]
	public void J09_FriendsScreen()
	{
		StartServer();
		OpenFriends();
		Frames();
		// The list tab is on by default and shows the server's friends Ana and Ben.
		Assert.Equal("Friend", State);
		Assert.True(listTab.toggle.isOn);
		Assert.Equal(new[] { "Ana", "Ben" }, listTab.friendScrollList.GetComponentsInChildren<FriendButton>().Select(row => row.friendName.text));
		Tab(listTab, requestsTab);
		Assert.False(listTab.gameObject.activeSelf);
		Assert.True(requestsTab.gameObject.activeSelf);
		friends.backButton.onClick.Invoke();
		Assert.Equal("Team", State);
		Assert.False(friends.gameObject.activeSelf);
	}

	[Fact]
	public void J10_FindTab()
	{
		StartServer();
		OpenFriends();
		// Opening the find tab shows the processing indicator until the first frame delivers the
		// suggestions.
		Tab(listTab, findTab);
		Assert.True(findTab.processing.activeSelf);
		Frames();
		Assert.Equal(new[] { "Carla", "Carlos" }, Rows<FriendButton>(findTab.friendScrollList));
		// The search " carlos " matches only Carlos, so spaces are trimmed and case is ignored.
		// "carl" then matches both names.
		findTab.friendNameText.text = " carlos ";
		findTab.findButton.onClick.Invoke();
		Frames();
		Assert.Equal(new[] { "Carlos" }, Rows<FriendButton>(findTab.friendScrollList));
		findTab.friendNameText.text = "carl";
		findTab.findButton.onClick.Invoke();
		Frames();
		Button carlos = Row<FriendButton>(findTab.friendScrollList, "Carlos").button;
		// Clicking Carla sends a friend request and disables the find button until the reply. The
		// clicks on Carlos and on find made meanwhile are dropped, so only Carla is requested and
		// the list keeps just Carlos.
		Row<FriendButton>(findTab.friendScrollList, "Carla").button.onClick.Invoke();
		Assert.False(findTab.findButton.interactable);
		carlos.onClick.Invoke();
		findTab.findButton.onClick.Invoke();
		Frames(2);
		Assert.Equal(new[] { "Carla" }, Player.FriendListData.Requests.Select(x => x.playerName));
		Assert.Equal(new[] { "Carlos" }, Rows<FriendButton>(findTab.friendScrollList));
		// Leaving the tab and coming back keeps the results without showing processing again.
		Tab(findTab, listTab);
		Tab(listTab, findTab);
		Assert.False(findTab.processing.activeSelf);
		Assert.Equal(new[] { "Carlos" }, Rows<FriendButton>(findTab.friendScrollList));
	}

	[Fact]
	public void J11_RequestsTab()
	{
		StartServer();
		int now = GameServer.Instance.GetServerTimeNow();
		// Request rows merge notification requests (Dan), local requests (Carla) and server ones
		// (Elena). Carlos, whose ExpirationTime is now - 1, has expired and is left out.
		GameData.Instance.ActivePlayerNotifications.Add(new PlayerNotificationData { Id = "n2", NotificationType = PlayerNotificationType.FriendRequest, ExpirationTime = now + 60, Friend = new FriendData { playerId = "player7", name = "Dan" } });
		Player.FriendListData.Requests.Add(new FriendRequestData { playerId = "player4", playerName = "Carla", ExpirationTime = now + 60 });
		Player.FriendListData.Requests.Add(new FriendRequestData { playerId = "player6", playerName = "Carlos", ExpirationTime = now - 1 });
		OpenFriends();
		Tab(listTab, requestsTab);
		Assert.Equal(new[] { "Elena", "Dan", "Carla" }, Rows<FriendRequestButton>(requestsTab.friendScrollList));
		// Carla's accept button is not interactable, and clicking it starts no server call.
		Assert.False(Row<FriendRequestButton>(requestsTab.friendScrollList, "Carla").button.interactable);
		Row<FriendRequestButton>(requestsTab.friendScrollList, "Carla").button.onClick.Invoke();
		Assert.False(requestsTab.processing.activeSelf);
		// Rejecting Dan shows processing until the next frame, then removes both his row and his
		// notification.
		Row<FriendRequestButton>(requestsTab.friendScrollList, "Dan").rejectButton.onClick.Invoke();
		Assert.True(requestsTab.processing.activeSelf);
		Frames();
		Assert.Equal(new[] { "Elena", "Carla" }, Rows<FriendRequestButton>(requestsTab.friendScrollList));
		// Accepting Elena adds her after Ana and Ben and removes her row. Carla's reject button is
		// then disabled as well.
		Row<FriendRequestButton>(requestsTab.friendScrollList, "Elena").button.onClick.Invoke();
		Frames();
		Assert.Equal(new[] { "Ana", "Ben", "Elena" }, Player.FriendListData.Friends.Select(x => x.name));
		Assert.Empty(GameData.Instance.ActivePlayerNotifications);
		Assert.Equal(new[] { "Carla" }, Rows<FriendRequestButton>(requestsTab.friendScrollList));
		Assert.False(Row<FriendRequestButton>(requestsTab.friendScrollList, "Carla").rejectButton.interactable);
	}

	[Fact]
	public void J12_TeamScreen()
	{
		StartServer();
		int now = GameServer.Instance.GetServerTimeNow();
		// Only the offer whose window contains now is shown. The other starts in 60 seconds and is
		// filtered out.
		GameData.Instance.ActivePackOffersData.Add(new PackOfferData { ShopEntryId = "gems_small", StartTime = now - 10, EndTime = now + 60 });
		GameData.Instance.ActivePackOffersData.Add(new PackOfferData { ShopEntryId = "gold_small", StartTime = now + 60, EndTime = now + 120 });
		IAPManager.Instance.AddPendingPurchase(new ServerPrizeData { PrizeType = ServerPrizeType.Gems, PrizeAmount = 500 });
		Popups("ConfirmationPopup", "WaitingServer");
		SceneBuilder.Build<ShopScreen>("Shop");
		OpenTeam();
		// The pending purchase is handled when the team screen opens. A WaitingServer popup shows
		// for one frame and is gone the next.
		Frames();
		Assert.Equal("WaitingServer", Current.name);
		Frames();
		Assert.Null(Current);
		Assert.False(IAPManager.Instance.HasPendingPurchases());
		Assert.Equal(new[] { "knight", "archer", "mage" }, Heroes);
		// The faction toggle re-sorts the heroes and saves the sorting type to GameSettings.
		team.factionButton.isOn = true;
		Assert.Equal(new[] { "mage", "archer", "knight" }, Heroes);
		Assert.Equal(SortingHeroesTypes.Faction, GameSettings.Instance.heroesSortingType);
		Assert.Equal(new[] { "gems_small" }, Offers);
		Assert.Equal("2", team.questNotifications.countText.text);
		Assert.True(team.questMessagesQuestCompleted.activeSelf);
		Assert.False(team.cheatsButton.gameObject.activeSelf);
		Assert.False(team.eventCenterButton.gameObject.activeSelf);
		// Each bottom button moves to its screen's state, and Back returns to Team before the next
		// button is tried.
		foreach (var (button, state) in new[] { (team.vaultButton, "Vault"), (team.collectionButton, "Collection"), (team.friendsButton, "Friend"), (team.questButton, "Missions"), (team.pvpButton, "PvpArena") })
		{
			button.onClick.Invoke();
			Assert.Equal(state, State);
			GUI3DManager.Instance.ExecuteTransition("Back");
		}
		// The faction order survives leaving and re-entering the screen.
		Assert.Equal(new[] { "mage", "archer", "knight" }, Heroes);
		team.heroList.HeroViews[0].button.onClick.Invoke();
		Assert.Equal("TeamHeroInfo", State);
		GUI3DManager.Instance.ExecuteTransition("Back");
		// The cheats button is hidden for this player, so its click changes nothing. The shop
		// click then opens ShopScreen as a popup while the state stays "Team".
		team.cheatsButton.onClick.Invoke();
		team.shopButton.onClick.Invoke();
		Assert.Equal("Team", State);
		Assert.Equal("gems_small", Assert.Single(((ShopScreen)Current).scrollList.GetComponentsInChildren<ShopEntryGUI>()).dataItem.Id);
		Frames();
		// The hero list is hidden a frame after the shop popup opens and comes back after the
		// popup closes.
		Assert.False(team.heroList.gameObject.activeSelf);
		Current.Close(PopupResult.Cancel);
		// Escape with no popup open asks to close the game, and Yes sets
		// Application.QuitRequested.
		Input.PressKey(KeyCode.Escape);
		Frames();
		Assert.True(team.heroList.gameObject.activeSelf);
		Assert.Equal("Do you want to close the game?", Current.messageText.text);
		Current.YesButton.onClick.Invoke();
		Assert.True(Application.QuitRequested);
	}

	[Fact]
	public void TeamScreen_PendingPopupsInOrder()
	{
		StartServer();
		Device(RuntimePlatform.IPhonePlayer);
		Social.User.authenticated = true;
		Player.IsFirstTimeOfferAvailable = true;
		IAPManager.Instance.AddPendingPurchase(new ServerPrizeData { PrizeType = ServerPrizeType.Gems, PrizeAmount = 500 });
		Player.PlayedStageIds.AddRange(new[] { "campaign1_normal_1", "campaign1_normal_2" });
		GameData.Instance.DailyRewards = new List<ServerPrizeData> { new ServerPrizeData { PrizeType = ServerPrizeType.Gold, PrizeAmount = 50 }, new ServerPrizeData { PrizeType = ServerPrizeType.Gems, PrizeAmount = 5 } };
		GameData.Instance.ActivePlayerNotifications.Add(new PlayerNotificationData { Id = "weekly", NotificationType = PlayerNotificationType.PvpWeeklyReward, ExpirationTime = int.MaxValue, Prizes = new List<ServerPrizeData> { new ServerPrizeData { PrizeType = ServerPrizeType.Gems, PrizeAmount = 30 } } });
		Popups("WaitingServer", "SpecialOfferPopup", "AppRater", "RewardsClaimed");
		SceneBuilder.Build<DailyRewardsPopup>("DailyRewards");
		OpenTeam();
		Assert.Equal(new[] { "FirstTimeOffer" }, Offers);
		GUI3DManager.Instance.ExecuteTransition("GoFriends");
		GUI3DManager.Instance.ExecuteTransition("Back");
		var shown = new List<string>();
		// Over 12 frames, each new popup name is recorded once, and every popup except
		// WaitingServer is dismissed with No, so the next queued popup can appear.
		for (int i = 0; i < 12; i++)
		{
			Frames();
			GUI3DPopup popup = Current;
			if (popup && shown.LastOrDefault() != popup.name)
			{
				shown.Add(popup.name);
			}
			if (popup && popup.name != "WaitingServer")
			{
				if (popup.name == "DailyRewards")
				{
					Assert.Equal("Gold x50\nGems x5", popup.messageText.text);
				}
				popup.NoButton.onClick.Invoke();
			}
		}
		// The expected order: purchase wait, special offer, app rater, daily rewards, then a
		// second server wait for the weekly PvP reward and its claimed popup. The squad name, the
		// gem total and the push-permission flag are set along the way.
		Assert.Equal(new[] { "WaitingServer", "SpecialOfferPopup", "AppRater", "DailyRewards", "WaitingServer", "RewardsClaimed" }, shown);
		Assert.Equal("Player", Player.SquadData.Name);
		Assert.Equal(150, Gems);
		Assert.True(GameSettings.Instance.pushNotificationsPermissionRequested);
	}

	[Fact]
	public void TeamScreen_BadgesMessagesAndDeveloperCheats()
	{
		StartServer();
		// Events 3, 5 and 8 are active and 3;5 are already known, so the badge counts 1. Opening
		// the event center stores 3;5;8 and hides the badge.
		GameData.Instance.ActiveEvents.AddRange(new[] { 3, 5, 8 }.Select(id => new EventData { Id = id }));
		PlayerPrefsWrapper.SetString("LastKnownEventsIds", "3;5");
		// The Developer player type shows the cheats button. Removing the Pvp feature disables the
		// PvP button.
		Player.PlayerType = PlayerType.Developer;
		Player.UnlockedFeatures.Remove(PlayerFeature.Pvp);
		Popups("EventCenter");
		OpenTeam();
		Assert.False(team.pvpButton.interactable);
		Assert.Equal("1", team.eventCenterNotifications.countText.text);
		team.eventCenterButton.onClick.Invoke();
		Assert.Equal("EventCenter", Current.name);
		Assert.False(team.eventCenterNotifications.gameObject.activeSelf);
		Assert.Equal("3;5;8", PlayerPrefsWrapper.GetString("LastKnownEventsIds", ""));
		Assert.True(team.cheatsButton.gameObject.activeSelf);
		team.cheatsButton.onClick.Invoke();
		Assert.Equal("Cheats", State);
		GUI3DManager.Instance.ExecuteTransition("Back");
		// The quest area shows the new-quest message with its description instead of the
		// completed-quest message.
		Assert.False(team.questMessagesQuestCompleted.activeSelf);
		Assert.True(team.questMessagesNewQuest.activeSelf);
		Assert.Equal("Summon a hero today", team.questMessagesNewQuestDescription.text);
	}

	[Fact]
	public void TeamScreen_SyncExistingAccountAskedOncePerAlias()
	{
		// The fake server reports an existing account. Declining the sync prompt closes it, and it
		// is not asked again for the same social id.
		StartServer().World.ExistingAccount = true;
		Social.User.authenticated = true;
		Popups("WaitingServer", "ConfirmSyncExistingAccountPopup");
		OpenTeam();
		Frames(2);
		Current.NoButton.onClick.Invoke();
		Frames(2);
		Assert.Null(Current);
		// A new social id brings the prompt back. Yes leads to a second confirmation, then a
		// server call. After that, the sync flag is set and the squad takes the existing account's
		// name.
		Social.User.id = "player-2";
		Frames(2);
		Current.YesButton.onClick.Invoke();
		Assert.Equal("ConfirmSyncExistingAccountPopup", Current.name);
		Current.YesButton.onClick.Invoke();
		Assert.Equal("WaitingServer", Current.name);
		Frames();
		Assert.Null(Current);
		Assert.True(GameData.Instance.AccountLoginResponseData.synchronizedInCurrentPlatform);
		Assert.Equal("Commander", Player.SquadData.Name);
	}

	[Fact]
	public void J13_SquadCapacityAndXpBoost()
	{
		StartServer();
		// The three layout children are what ShownChild chooses between.
		var capacity = Scene<TeamSquadCapacityButton>(button =>
		{
			foreach (string layout in new[] { "Recruit", "Expansion", "MaxHeroes" })
			{
				new GameObject(layout).transform.SetParent(button.layout.transform);
			}
		});
		var boost = Scene<TeamXpBoostBar>();
		SceneBuilder.Build<ShopScreen>("Shop");
		SceneBuilder.Build<BuyExpansionScreen>(BuyExpansionScreen.GUI_NAME);
		Frames();
		// The amount text reads "3 10" for the starting squad, and the Recruit layout is shown.
		Assert.Equal("3 10", capacity.amountText.text);
		Assert.Equal("Recruit", ShownChild(capacity.layout));
		Assert.False(boost.container.activeSelf);
		// Enumerable.Range(10, 22) adds heroes with ids 10 to 31. At capacity level 2 the
		// Expansion layout shows, and at level 3 MaxHeroes.
		Player.SquadData.Heroes.AddRange(Enumerable.Range(10, 22).Select(id => new HeroData(id)));
		Player.SquadData.CapacityLevel = 2;
		Frames();
		Assert.Equal("Expansion", ShownChild(capacity.layout));
		Player.SquadData.CapacityLevel = 3;
		Frames();
		Assert.Equal("MaxHeroes", ShownChild(capacity.layout));
		// Recruit opens the shop on the Summons tab, which has no entries. Switching to the Gold
		// tab lists two piles with their prices.
		capacity.recruitButton.onClick.Invoke();
		var shop = (ShopScreen)Current;
		Assert.Equal(ShopScreenTabIndex.Summons, shop.Tab);
		Assert.Empty(shop.scrollList.GetComponentsInChildren<ShopEntryGUI>());
		ShopScreen.Show(ShopScreenTabIndex.Gold, null, false);
		var rows = ((ShopScreen)Current).scrollList.GetComponentsInChildren<ShopEntryGUI>();
		Assert.Equal(new[] { "Pile of gold 10", "Pile of gold 150" }, rows.Select(row => row.nameText.text + " " + row.buyButton.priceText.text));
		capacity.levelUpCapacityButton.onClick.Invoke();
		Assert.True(GUI3DManager.Instance.IsActive(BuyExpansionScreen.GUI_NAME));
		// An XP boost ending 21600 s (6 h) from now shows the bar at 50 percent. Depending on
		// whether a second has passed during the one-second frame, the timer reads either 6h 0m or
		// 5h 59m.
		Player.ActiveBoosts.Boosts.Add(new ActiveBoostData { BoostType = ActiveBoostsData.XP, ExpirationTime = GameServer.Instance.GetServerTimeNow() + 21600 });
		Frames(1, 1f);
		Assert.True(boost.container.activeSelf);
		Assert.Equal(50f, boost.progressBar.progress, 0);
		Assert.Contains(boost.timerText.text, new[] { "6h 0m", "5h 59m" });
	}

	[Fact]
	public void J14_ArenaButton()
	{
		StartServer();
		AssetBundlesManager bundles = AssetBundlesManager.Instance;
		// Bundles load from local test files with the download paused. The cache load completes
		// but the download does not.
		bundles.useAssetBundlesInEditor = true;
		bundles.editorPauseDownload = true;
		bundles.webplayerUrlRoot = BundleFiles("webplayer");
		bundles.StartDownload();
		Until(() => bundles.IsCacheLoadedComplete, 500);
		var arena = Scene<ArenaButton>();
		arena.Init();
		// While downloading, the arena button is hidden behind the downloading container and its
		// click does not enter PvpArena.
		Assert.False(arena.button.gameObject.activeSelf);
		Assert.True(arena.downloadingContainer.activeSelf);
		arena.button.onClick.Invoke();
		Assert.NotEqual("PvpArena", State);
		// Once the download is unpaused and finishes, one frame swaps the containers and the
		// button enters the arena.
		bundles.editorPauseDownload = false;
		Until(() => bundles.IsDownloadComplete, 500);
		Frames(1, 1f);
		Assert.True(arena.button.gameObject.activeSelf);
		Assert.False(arena.downloadingContainer.activeSelf);
		arena.button.onClick.Invoke();
		Assert.Equal("PvpArena", State);
	}

	private void OpenMissions()
	{
		missions = SceneBuilder.Build<MissionsScreen>("Missions");
		// A single time text replaces the scene's list so that the daily timer output can be read.
		missions.dailyMissionsTimeTexts = new[] { new GameObject("time").AddComponent<GUI3DText>() };
		Popups("WaitingServer", "RewardsClaimed");
		GUI3DManager.Instance.ExecuteTransition("GoMissions");
	}

	private string[] MissionRows
	{
		get { return missions.missionsScrollList.GetComponentsInChildren<MissionGUI>().Select(row => row.dataItem.Id).ToArray(); }
	}

	[Fact]
	public void J15_MissionsScreen()
	{
		StartServer();
		// Mission 0 with progress 0 and mission 1 with progress 1 produce the daily order summon
		// then battles, with one claimable daily mission.
		Player.Missions[0].Progress = 0;
		Player.Missions[1].Progress = 1;
		OpenMissions();
		Assert.Equal(new[] { "daily_summon", "daily_battles" }, MissionRows);
		Assert.False(missions.dailyNotificationContainer.activeSelf);
		// Each tab's badge counts claimables on the other tab: the missions badge shows 1 while on
		// daily, and the daily badge shows 1 while on missions.
		Assert.Equal("1", missions.missionNotificationCounter.text);
		Assert.Matches(@"^\d\d:\d\d:\d\d$", missions.dailyMissionsTimeTexts[0].text);
		missions.toggleDaily.isOn = false;
		missions.toggleMission.isOn = true;
		Assert.Equal(new[] { "mission_battles_1", "mission_level" }, MissionRows);
		Assert.Equal("1", missions.dailyNotificationCounter.text);
		Assert.False(missions.missionNotificationContainer.activeSelf);
		MissionGUI claimed = missions.missionsScrollList.GetComponentsInChildren<MissionGUI>()[0];
		Assert.True(claimed.claimableContainer.activeSelf);
		// Claiming shows WaitingServer, then a "Gems x10" reward popup with the claim sound, and
		// gems rise to 130. Closing the popup triggers a second server call, after which
		// mission_battles_2 and achievement_heroes appear.
		claimed.button.onClick.Invoke();
		Assert.Equal("WaitingServer", Current.name);
		Frames();
		Assert.False(claimed.claimableContainer.activeSelf);
		Assert.Equal(130, Gems);
		Assert.Equal(SndIdGame.SND_CLAIM_MISSION, SoundManager.Instance.lastGuiSound);
		Assert.Equal("Gems x10", Current.messageText.text);
		Current.OkButton.onClick.Invoke();
		Assert.Equal("WaitingServer", Current.name);
		Frames();
		Assert.Null(Current);
		Assert.Equal(new[] { "mission_battles_2", "mission_level", "achievement_heroes" }, MissionRows);
	}

	[Fact]
	public void Missions_DailyRefreshAndAchievementsButton()
	{
		StartServer();
		Device(RuntimePlatform.Android);
		Social.SignInSucceeds = true;
		int now = GameServer.Instance.GetServerTimeNow();
		// Daily missions that started a full day ago make the timer read "Refreshing...".
		Player.DailyMissionsStartTime = now - 86400;
		OpenMissions();
		Assert.Equal("Refreshing...", missions.dailyMissionsTimeTexts[0].text);
		Assert.Equal("daily_battles", MissionRows[0]);
		// After resetting the start to now, a 1.5-second frame refreshes the list. The timer then
		// starts with 23 or 24 hours.
		Player.DailyMissionsStartTime = now;
		Player.Missions[0].Progress = 0;
		Player.Missions[1].Progress = 1;
		Frames(1, 1.5f);
		Assert.Equal(new[] { "daily_summon", "daily_battles" }, MissionRows);
		Assert.Matches("^2[34]:", missions.dailyMissionsTimeTexts[0].text);
		Assert.False(missions.editorButton.gameObject.activeSelf);
		// On Android the first click on the Google Play button signs in behind a WaitingServer
		// popup, then shows achievements. After re-entering the screen, the next click shows them
		// at once.
		missions.googlePlayButton.onClick.Invoke();
		Assert.Equal("WaitingServer", Current.name);
		Frames(3, 1f);
		Assert.Null(Current);
		Assert.Equal(1, Social.AchievementsUIShown);
		GUI3DManager.Instance.ExecuteTransition("GoTeam");
		GUI3DManager.Instance.ExecuteTransition("GoMissions");
		missions.googlePlayButton.onClick.Invoke();
		Assert.Equal(2, Social.AchievementsUIShown);
	}

	[Fact]
	public void J16_VaultScreen()
	{
		StartServer();
		var vault = SceneBuilder.Build<VaultScreen>("Vault");
		SceneBuilder.Build<VaultPrizeButton>("Prize", vault.prizeButtonsGrid.transform);
		SceneBuilder.Build<RewardScreen>("RewardScreen");
		SceneBuilder.Build<GenericPrizeDataScreen>();
		SceneBuilder.Build<GenericHeroDataScreen>();
		Popups("GetCurrencyPopup");
		Func<string[]> prizes = () => vault.prizeButtonsGrid.GetComponentsInChildren<VaultPrizeButton>().Select(b => b.prizeDescription.text).ToArray();
		GUI3DManager.Instance.ExecuteTransition("govault");
		// Three prizes are listed and the first roll uses the free container.
		Assert.Equal(new[] { "Gold\nx500", "Gems\nx25", "Resource: changeNameToken" }, prizes());
		Assert.True(vault.rollFreeContainer.activeSelf);
		Assert.False(vault.noVaultActiveContainer.activeSelf);
		Assert.Equal("10", vault.rollCostText.text);
		GameData.Instance.VaultPrizes.RemoveRange(0, 2);
		// The double click rolls only once: the rolling blocker stays up for two frames, and one
		// changeNameToken arrives. After the first roll the cost container shows, and each later
		// roll takes 10 gems (120, 110, 100).
		vault.rollButton.onClick.Invoke();
		vault.rollButton.onClick.Invoke();
		Assert.True(vault.rollingBlocker.activeSelf);
		Frames(2);
		Assert.False(vault.rollingBlocker.activeSelf);
		Assert.Equal(2, Player.Inventory.GetResourcesAmount("changeNameToken"));
		Assert.Equal(120, Gems);
		Assert.True(vault.rollCostContainer.activeSelf);
		Assert.Equal(new[] { "Resource: changeNameToken" }, prizes());
		Assert.True(GUI3DManager.Instance.IsActive("RewardScreen"));
		Assert.Equal("Resource: changeNameToken x1", Current.messageText.text);
		Current.OkButton.onClick.Invoke();
		Assert.False(GUI3DManager.Instance.IsActive("RewardScreen"));
		vault.rollButton.onClick.Invoke();
		Frames(2);
		Assert.Equal(110, Gems);
		Current.OkButton.onClick.Invoke();
		// A hero prize with an unknown id costs no gems. Renaming it to hero_mage adds a mage as
		// the fourth hero and opens the hero screen.
		GameData.Instance.VaultPrizes[0].ServerPrize = new ServerPrizeData { PrizeType = ServerPrizeType.Hero, PrizeId = "no_such_prize", PrizeAmount = 1 };
		vault.rollButton.onClick.Invoke();
		Frames(2);
		Assert.Equal(110, Gems);
		GameData.Instance.VaultPrizes[0].ServerPrize.PrizeId = "hero_mage";
		vault.rollButton.onClick.Invoke();
		Frames(2);
		Assert.Equal(100, Gems);
		Assert.Equal("mage", Player.SquadData.Heroes[3].AvatarId);
		Assert.Equal("GenericHeroDataScreen", Current.name);
		Current.OkButton.onClick.Invoke();
		// Removing 95 gems leaves 100 - 95 = 5, below the roll cost of 10. Rolling then opens
		// GetCurrencyPopup and never raises the blocker.
		Player.Inventory.AddResources(InventoryData.GEMS, -95);
		vault.rollButton.onClick.Invoke();
		Assert.Equal("GetCurrencyPopup", Current.name);
		Assert.False(vault.rollingBlocker.activeSelf);
		// With no prizes, re-entering the vault shows the no-vault container and an empty grid.
		GameData.Instance.VaultPrizes.Clear();
		GUI3DManager.Instance.ExecuteTransition("govault");
		Assert.True(vault.noVaultActiveContainer.activeSelf);
		Assert.Empty(prizes());
	}

	[Fact]
	public void J17_ShowPrizes()
	{
		StartServer();
		SceneBuilder.Build<RewardScreen>("RewardScreen");
		SceneBuilder.Build<GenericRuneDataScreen>();
		SceneBuilder.Build<GenericHeroDataScreen>();
		SceneBuilder.Build<GenericPrizeDataScreen>();
		int done = 0;
		ShowPrizesManager.Instance.ShowPrizes(new List<PrizeData>
		{
			new PrizeData { PrizeType = PrizeType.Rune, RunePrizes = new[] { new RuneData(), new RuneData() } },
			new PrizeData { PrizeType = PrizeType.Hero, HeroPrizes = new[] { new HeroPrizeData { AvatarId = "mage" }, new HeroPrizeData { AvatarId = "knight" } } },
			new PrizeData { PrizeType = PrizeType.Gold, Amount = 100 }
		}, () => done++);
		var shown = new List<string>();
		// Each rune and hero item gets its own screen, and RewardScreen stays active throughout.
		// The count of 10 only stops the loop if popups never end.
		while (Current && shown.Count < 10)
		{
			Assert.True(GUI3DManager.Instance.IsActive("RewardScreen"));
			Assert.Equal(0, done);
			shown.Add(Current.name + ": " + Current.messageText.text);
			if (Current is GenericHeroDataScreen heroScreen)
			{
				Assert.Equal(heroScreen.messageText.text, heroScreen.heroGUI.Hero.AvatarId);
			}
			Current.OkButton.onClick.Invoke();
		}
		Assert.Equal(new[] { "GenericRuneDataScreen: Rune x1", "GenericRuneDataScreen: Rune x1", "GenericHeroDataScreen: mage", "GenericHeroDataScreen: knight", "GenericPrizeDataScreen: Gold x100" }, shown);
		// The completion callback runs once, after the last screen. Then the show ends and
		// RewardScreen closes.
		Assert.Equal(1, done);
		Assert.False(ShowPrizesManager.Instance.IsShowPrizesInProgress);
		Assert.False(GUI3DManager.Instance.IsActive("RewardScreen"));
	}

	[Fact]
	public void ShowPrizes_EmptyListAndServerError()
	{
		StartServer();
		Popups("GenericPrizeDataScreen");
		int done = 0;
		// An empty list invokes the callback immediately.
		ShowPrizesManager.Instance.ShowPrizes(new List<PrizeData>(), () => done++);
		Assert.Equal(1, done);
		ShowPrizesManager.Instance.ShowPrizes(new List<PrizeData> { new PrizeData { PrizeType = PrizeType.Gems, Amount = 5 } }, () => done++);
		Frames();
		Assert.True(ShowPrizesManager.Instance.IsShowPrizesInProgress);
		// A Restart-type server error during a show ends it without calling the callback.
		GameServer.Instance.SetError("connection lost", GameServerErrorType.Restart);
		Frames();
		Assert.False(ShowPrizesManager.Instance.IsShowPrizesInProgress);
		Assert.Equal(1, done);
	}
}
