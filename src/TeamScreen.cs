/*
 * Drives the team hub screen. It wires its buttons and sort toggles to screen transitions and
 * popups, fills the hero list from the player's squad, and on init and refresh rebuilds the
 * mission banners, offer buttons and event-center badge. Each frame, Update shows or hides the
 * button bar and hero list depending on whether this screen is current and whether the
 * communications container or the shop covers it, resumes any saved tutorial step, and then lets
 * ShowPendingPopups start at most one queued popup or server flow. Flows that wait on the server
 * share one waiting popup, which each completion callback closes. The static fields openedCount
 * and promptedOffer are shared by every instance, so the app rater and the offer prompts are
 * limited across screen instances, not per screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamScreen : GUI3DScreenSingleton<TeamScreen>
{
    /// <summary>
    /// Transition-manager state name for this screen; IsFocused and Update compare CurrentState
    /// against it.
    /// </summary>
    public const string GUI_NAME = "Team";

    public TeamHeroList heroList;
    public GUI3DTransition buttonsTransition;
    public Button shopButton;
    public Button mapButton;
    public Button vaultButton;
    public Button friendsButton;
    public Button pvpButton;
    public Button cheatsButton;
    public Button eventCenterButton;
    public NotificationIconGUI eventCenterNotifications;
    public Button questButton;
    public NotificationIconGUI questNotifications;
    public GameObject questMessagesContainer;
    public GameObject questMessagesNewQuest;
    public GUI3DText questMessagesNewQuestDescription;
    public GameObject questMessagesQuestCompleted;
    public RectTransform offerButtonsContainer;
    public TeamOfferButton offerButtonPrefab;

    [HideInInspector]
    public bool cheatsButtonVisible = true;
    /// <summary>
    /// Pooled offer buttons currently parented to offerButtonsContainer; UpdateOffers returns every
    /// one to its pool before rebuilding the list.
    /// </summary>
    private List<TeamOfferButton> offerButtons = new List<TeamOfferButton>();
    /// <summary>
    /// Handed to the mission master-list queries in UpdateMissions and replaced by what they
    /// return.
    /// </summary>
    private List<MissionEntry> newMissions = new List<MissionEntry>();
    private List<MissionEntry> notClaimedMissions = new List<MissionEntry>();
    /// <summary>
    /// Static count of init and refresh passes across all instances; any pass after the first arms
    /// canShowAppRater.
    /// </summary>
    private static int openedCount;
    /// <summary>
    /// One-shot flag consumed by TryShowAppRater, which clears it before asking the manager, so
    /// each arming allows a single attempt.
    /// </summary>
    private bool canShowAppRater;
    /// <summary>
    /// Checked by OnEventCenterButtonClick; while it is false, a click records the current event
    /// ids as known before opening the popup.
    /// </summary>
    private SessionVariable<bool> lastKnownEventsIdsUpdated; 
    public Toggle qualityButton;
    public Toggle factionButton;
    public Toggle powerupButton;
    public Button collectionButton;
    public Button gridViewButton;
    /// <summary>
    /// Shared handle for the WaitingServer popup opened by the account sync, purchase restore and
    /// PvP weekly reward flows; each completion callback closes it and sets it back to null.
    /// </summary>
    private GUI3DPopup waitingServerPopup;
    /// <summary>
    /// Successful validation response, kept so both existing-account confirmation popups can show
    /// it.
    /// </summary>
    private ValidateSyncAccountResponseData syncToAccountData;
    /// <summary>
    /// Alias id last sent for sync; it stays null until first loaded from PlayerPrefs, so the saved
    /// value survives restarts.
    /// </summary>
    private string lastAliasIdTriedToSync;

    /// <summary>
    /// True while ProcessPendingPurchases is outstanding, so a second restore is not started.
    /// </summary>
    private bool restoringPurchases;
    /// <summary>
    /// Result of the last restore; once true, TryToShowRestoringPurchases stops trying.
    /// </summary>
    private SessionVariable<bool> purchasesRestored;
    private string purchasesRestoredInventorySessionCookie;
    /// <summary>
    /// True between sending the weekly reward acceptance and its callback.
    /// </summary>
    private bool processingWeeklyRewards;

    /// <summary>
    /// True only when the transition manager's current state is this screen, not when the screen is
    /// merely visible under another state.
    /// </summary>
    public bool IsFocused()
    {
        return MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == GUI_NAME;
    }

    protected override void OnAwake()
    {
        mapButton.onClick.AddListener(OnMapButtonClick);
        vaultButton.onClick.AddListener(OnVaultButtonClick);
        collectionButton.onClick.AddListener(OnCollectionButtonClick);
        friendsButton.onClick.AddListener(OnFriendsButtonClick);
        shopButton.onClick.AddListener(OnShopButtonClick);
        questButton.onClick.AddListener(OnQuestButtonClick);
        pvpButton.onClick.AddListener(OnPvpButtonClick);
        cheatsButton.onClick.AddListener(OnCheatsButtonClick);
        eventCenterButton.onClick.AddListener(OnEventCenterButtonClick);
        gridViewButton.onClick.AddListener(OnGridViewButton);
        
        // Each sort toggle rebuilds the list with its own sort type on any value change, including
        // when it is switched off, then scrolls back to the first hero.
        qualityButton.onValueChanged.AddListener((a) => { UpdateHeroesList(SortingHeroesTypes.Quality); this.heroList.ScrollToFirstHero();});
        factionButton.onValueChanged.AddListener((a) => { UpdateHeroesList(SortingHeroesTypes.Faction); this.heroList.ScrollToFirstHero(); });
        powerupButton.onValueChanged.AddListener((a) => { UpdateHeroesList(SortingHeroesTypes.PowerRating); this.heroList.ScrollToFirstHero(); });
    }

    /// <summary>
    /// Static, so once either special offer has been prompted, neither TryShowFirstTimeOffer nor
    /// TryShowSecondTimeOffer shows another while the type stays loaded.
    /// </summary>
    private static bool promptedOffer = false;

    protected override void OnGui3DInit()
    {
        UpdateHeroesList();
        heroList.ShowOnlySelectedHero = false;
        // Init snaps the camera to 0, whereas refresh eases it there over 0.45.
        heroList.SetCameraPosition(0f);
        UpdateMissions();
        UpdateOffers();
        UpdateButtons();

        // openedCount is checked before the increment, so the very first pass only counts and any
        // later pass arms the app rater.
        if (openedCount > 0)
        {
            canShowAppRater = true;
        }
        ++openedCount;
        cheatsButton.gameObject.SetActive(GameData.Instance.PlayerData.PlayerType == PlayerType.Developer && cheatsButtonVisible);
    }

    protected override void OnGui3DRefresh()
    {
        // Coming back from the cheats screen drops the cached hero views before the list is
        // rebuilt.
        if (MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.LastState == "Cheats")
        {
            heroList.ClearHeroesCache();
        }
        // Hero list and missions are rebuilt only when this screen is current; offers and buttons
        // are updated even when another state is on top, as when ForceRefresh runs after a
        // confirmed offer popup.
        if (IsFocused())
        {
            UpdateHeroesList();
            heroList.ShowOnlySelectedHero = false;
            heroList.SmoothCameraPositionTo(0f, 0.45f);
            UpdateMissions();
        }
        UpdateOffers();
        UpdateButtons();

        if (openedCount > 0)
        {
            canShowAppRater = true;
        }
        ++openedCount;
        cheatsButton.gameObject.SetActive(GameData.Instance.PlayerData.PlayerType == PlayerType.Developer && cheatsButtonVisible);
    }

    /// <summary>
    /// The sort type goes to ShowHeroes unchanged, None by default; SetFilterToggleOn then turns on
    /// the toggle for the saved sort setting, but only if no toggle is on yet.
    /// </summary>
    public void UpdateHeroesList(SortingHeroesTypes sortType = SortingHeroesTypes.None)
    {
        heroList.ShowHeroes(GameData.Instance.PlayerData.SquadData.Heroes, OnHeroClick, sortType);
        SetFilterToggleOn();
    }

    public void OnDisable()
    {
        // Hero views are destroyed whenever the screen object is disabled; unlike ClearHeroes, the
        // hero cache is kept.
        heroList.DestroyHeroes(true);
    }

    private void OnMapButtonClick()
    {
        MonoBehaviorSingleton<GameLogic>.Instance.SwitchToState(GameState.Main, MainSubState.CampaignSelector);
    }

    private void OnVaultButtonClick()
    {
        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("govault", null, false, null);
    }

    private void OnCollectionButtonClick()
    {
        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("gocollection", null, false, null);
    }

    private void OnHeroClick(HeroView heroView)
    {
        // The clicked view itself is passed to the hero-info screen as its transition parameters.
        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoTeamHeroInfo", new TeamHeroInfoScreenParameters(heroView));
    }

    private void OnFriendsButtonClick()
    {
        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoFriends", null, false, null);
    }

    private void OnShopButtonClick()
    {
        GUI3DPopupManager.Instance.ShowPopup("Shop");
    }

    private void OnQuestButtonClick()
    {
        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMissions", null, false, null);
    }

    private void OnGridViewButton()
    {
        GridTeamPopup.Show();
    }

    private void OnEventCenterButtonClick()
    {
        // The first click while the flag is false stores the ids of the events now shown, joined
        // with ';' (events 3 and 7 give "3;7"), and UpdateButtons then recomputes the badge, which
        // no longer counts those events.
        if (!lastKnownEventsIdsUpdated.Value)
        {

            lastKnownEventsIdsUpdated = true;
            PlayerPrefsWrapper.SetString("LastKnownEventsIds", StringUtil.JoinIntArray(EventCenterPopup.GetEventsToShow().ConvertAll(x => x.Id).ToArray(), ";"));
            PlayerPrefsWrapper.Save();
            UpdateButtons();
        }
        GUI3DPopupManager.Instance.ShowPopup("EventCenter");
    }

    private void OnPvpButtonClick()
    {
        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoPvpArena", null, false, null);
    }

    private void OnCheatsButtonClick()
    {
        // Player type is checked again on click, not only when the button's visibility is set.
        if (GameData.Instance.PlayerData.PlayerType == PlayerType.Developer)
        {
            MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoCheats", null, false, null);
        }
    }

    public void Update()
    {
        // While the game server reports an error, nothing below runs: no button or hero toggling,
        // no tutorials, no popups and no back-button handling.
        if (MonoBehaviorSingleton<GameServer>.Instance.Error) return;
        // Disable heroes when the tenement is showed.
        bool isMainCommunicationContainerVisible = CommunicationsScreen.IsMainContainerVisible();
        // An overlay that is visible but still transitioning leaves the heroes active; only a
        // fully shown communications container or shop hides them.
        bool isMainCommunicationContainerTransitioning = isMainCommunicationContainerVisible && CommunicationsScreen.IsMainContainerTransitioning();
        bool isShopScreenVisible = ShopScreen.IsVisible();
        bool isShopScreenTransitioning = isShopScreenVisible && ShopScreen.IsTransitioning();
        // The button bar is shown only while this screen is current and the communications
        // container is hidden; the shop does not affect it.
        bool activateTeamScreenComponents = MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == TeamScreen.GUI_NAME && !isMainCommunicationContainerVisible;
        // A new intro or outro starts only when no button transition is running, so the target is
        // re-evaluated every frame but a running transition is never interrupted.
        if (!buttonsTransition.IsTransitioning())
        {
            if (activateTeamScreenComponents)
                buttonsTransition.StartIntroTransition();
            else
                buttonsTransition.StartOutroTransition();
        }
        bool activeHeroes = (!isMainCommunicationContainerVisible || isMainCommunicationContainerTransitioning) &&
                                (!isShopScreenVisible || isShopScreenTransitioning);
        
        heroList.gameObject.SetActive(activeHeroes);
        heroList.heroesScrollContainer.gameObject.SetActive(activeHeroes);
        heroList.heroesBackgroundScrollContainer.gameObject.SetActive(activeHeroes);
        // Tutorials get the first chance each frame; ShowPendingPopups then does nothing while the
        // tutorial manager reports an active tutorial.
        ActivatePendingTutorials();
        ShowPendingPopups();

        // Escape doubles as the Android back key and is also polled in the editor.
        if (Application.platform == RuntimePlatform.Android || Application.isEditor)
        {
            CheckBackButton();
        }
    }

    private void UpdateButtons()
    {
        List<EventData> events = EventCenterPopup.GetEventsToShow();
        if (events.Count > 0)
        {
            eventCenterButton.gameObject.SetActive(true);
            // Stored ids are the ';'-joined string written by OnEventCenterButtonClick; the badge
            // counts shown events whose id is not among them. Example: stored "3;7" with events 3,
            // 7 and 9 shows 1.
            int[] lastKnownEventsIds = StringUtil.SplitIntArray(PlayerPrefsWrapper.GetString("LastKnownEventsIds", string.Empty), ';');
            eventCenterNotifications.Show(events.FindAll(x  => Array.IndexOf(lastKnownEventsIds, x.Id) < 0).Count);
        }
        else
        {
            eventCenterButton.gameObject.SetActive(false);
        }
        // PvP button interactivity follows the PvP feature unlock and is rechecked on every init
        // and refresh.
        TutorialButton.SetButtonInteractable(pvpButton, GameData.Instance.PlayerData.IsFeatureUnlocked(PlayerFeature.Pvp));
    }

    private void CheckBackButton()
    {
        // Back asks to close the game only under the same conditions that allow pending popups
        // (screen current, no popup, tutorial, splash or transition), and not while the
        // communications container or the buy-expansion screen is active.
        if (Input.GetKeyUp(KeyCode.Escape) && CanShowPendingPopup())
        {
            if (CommunicationsScreen.IsMainContainerVisible())
            {
                return;
            }

            if (MonoBehaviorSingleton<GUI3DManager>.Instance.IsActive(BuyExpansionScreen.GUI_NAME))
            {
                return;
            }

            // Only a Confirm result from this popup quits, through OnCloseGamePopup; any other
            // result leaves the game running.
            GUI3DPopupManager.Instance.ShowPopup("ConfirmationPopup", new GUI3DLocalizationTextProxy("ConfirmationPopup", "CLOSE_GAME").ToString(), null,
                null, OnCloseGamePopup, null);
        }
    }

    private void OnCloseGamePopup(GUI3DPopup popup, PopupResult res)
    {
        if (res == PopupResult.Confirm)
        {
            Application.Quit();
        }
    }

    private void ShowPendingPopups()
    {
        if (CanShowPendingPopup())
        {
            // Returns true only in the frame it starts a restore; the restoringPurchases flag
            // keeps it from starting twice.
            if (TryToShowRestoringPurchases()) return;
            // Order is priority: the first Try method that returns true ends this frame's check,
            // and the rest are tried again on a later frame once nothing blocks them.
            if (TrySyncAccount()) return;
            if (TryShowFirstTimeOffer()) return;
            if (TryShowSecondTimeOffer()) return;
            if (TryShowAppRater()) return;
            if (TryToShowDailyReward()) return;
            if (TryToShowPvpWeeklyReward()) return;
            if (TryToShowRequestPushNotificationsPermission()) return;
        }
    }

    private bool TrySyncAccount()
    {
        // Nothing to do when the account is already synchronized on this platform or when there is
        // no alias id.
        if (GameData.Instance.AccountLoginResponseData.synchronizedInCurrentPlatform)
        {
            return false;
        }

        string accountAliasId = PlatformLoginData.Instance.GetAccountAliasId();
        if (String.IsNullOrEmpty(accountAliasId))
        {
            return false;
        }

        if (lastAliasIdTriedToSync == null)
        {
            // Empty string when no alias id was ever saved, so any real alias id differs and
            // triggers a sync.
            lastAliasIdTriedToSync = PlayerPrefsWrapper.GetString("LastAliasIdTriedToSync", string.Empty);
        }

        // The alias id is saved before the server call, so a failed or cancelled sync is not
        // retried for the same id, even after a restart.
        if (lastAliasIdTriedToSync != accountAliasId)
        {
            waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");
            lastAliasIdTriedToSync = accountAliasId;

            PlayerPrefsWrapper.SetString("LastAliasIdTriedToSync", accountAliasId);
            PlayerPrefsWrapper.Save();

            MonoBehaviorSingleton<GameServer>.Instance.ValidateSyncAccount(OnValidateSyncAccountResponse);
            return true;
        }
        return false;
    }

    private void OnValidateSyncAccountResponse(bool res, ValidateSyncAccountResponseData response)
    {
        if (waitingServerPopup)
        {
            waitingServerPopup.Close(PopupResult.Cancel, true);
            waitingServerPopup = null;
        }

        // A failed call or a non-SUCCESS status only closes the waiting popup. A new account syncs
        // at once, with the platform user name if there is one, otherwise an empty one; an
        // existing account needs two confirmations first.
        if (res && response.status == ValidateSyncAccountResponseData.Status.SUCCESS)
        {
            syncToAccountData = response;
            if (!response.existingAccount)
            {
                // The waiting popup is reopened for the actual sync call; OnSyncAccountResponse
                // closes it.
                waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");
                if (PlatformLoginData.Instance.HasPlatformUserName())
                {
                    MonoBehaviorSingleton<GameServer>.Instance.SyncAccount(PlatformLoginData.Instance.GetPlatformUserName(), OnSyncAccountResponse);
                }
                else
                {
                    MonoBehaviorSingleton<GameServer>.Instance.SyncAccount(string.Empty, OnSyncAccountResponse);
                }
            }
            else
            {
                // First of two confirmation popups (first argument true); cancelling either one
                // ends the flow, and since the alias id is already saved it is not offered again.
                ConfirmSyncExistingAccountPopup.Show(true, syncToAccountData, OnFirstConfirmPopupClosed);
            }
        }
    }

    private void OnFirstConfirmPopupClosed(GUI3DPopup popup, PopupResult result)
    {
        if (result == PopupResult.Confirm)
        {
            ConfirmSyncExistingAccountPopup.Show(false, syncToAccountData, OnSecondConfirmPopupClosed);
        }
    }

    private void OnSecondConfirmPopupClosed(GUI3DPopup popup, PopupResult result)
    {
        if (result == PopupResult.Confirm)
        {
            waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");
            // The existing-account path always sends an empty user name.
            MonoBehaviorSingleton<GameServer>.Instance.SyncAccount(string.Empty, OnSyncAccountResponse);
        }
    }

    private void OnSyncAccountResponse(bool res, bool sync)
    {
        // The waiting popup is closed whatever the outcome of the sync.
        if (waitingServerPopup)
        {
            waitingServerPopup.Close(PopupResult.Cancel, true);
            waitingServerPopup = null;
        }
    }

    private bool TryToShowRequestPushNotificationsPermission()
    {
        // iOS only. It runs once, as recorded in saved settings, and only after every Normal
        // battle of campaign1 has been played; it is last in priority.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!GameSettings.Instance.pushNotificationsPermissionRequested)
            {
                CampaignEntry campaignEntry = MasterList<CampaignMasterList, CampaignEntry>.Instance.GetEntryById("campaign1");
                if (campaignEntry.IsAllBattlesPlayed(SinglePlayerDifficulty.Normal))
                {
                    AdNetworkProviderTapjoy.RequestPushNotificationsPermission();
                    GameSettings.Instance.pushNotificationsPermissionRequested = true;
                    GameSettings.Instance.SaveSettings();
                    return true;
                }
            }
        }
        return false;
    }

    private bool TryToShowRestoringPurchases()
    {
        // Gives way while a restore is in flight or after one succeeded. A failed restore leaves
        // purchasesRestored false, so a later frame tries again while purchases are still pending.
        if (purchasesRestored || (restoringPurchases))
        {
            return false;
        }

        if (MonoBehaviorSingleton<IAPManager>.Instance.IsInitialized())
        {
            if (MonoBehaviorSingleton<IAPManager>.Instance.HasPendingPurchases())
            {
                restoringPurchases = true;
                waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");
                MonoBehaviorSingleton<IAPManager>.Instance.ProcessPendingPurchases(OnRestorePurchasesComplete);
                return true;
            }
        }
        return false;
    }

    private void OnRestorePurchasesComplete(bool res, List<PrizeResult> prizes)
    {
        // Clearing the in-flight flag lets TryToShowRestoringPurchases retry after a failure.
        restoringPurchases = false;
        purchasesRestored = res;
        if (this.waitingServerPopup != null)
        {
            this.waitingServerPopup.Close(PopupResult.Cancel, true);
            this.waitingServerPopup = null;
        }
    }

    private bool CanShowPendingPopup()
    {
        // Every condition must hold: this screen is current, no tutorial is active, no splash is
        // visible, no popup is open, and no transition is executing or waiting. CheckBackButton
        // uses the same gate.
        return IsFocused() &&
               !MonoBehaviorSingleton<TutorialManager>.Instance.IsActive &&
               !SplashScreen.IsVisible() &&
               GUI3DPopupManager.Instance.CurrentPopup == null && 
               !MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.IsExecutingTransition() &&
               !MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.IsWaitingTransition();
    }

    public void RefreshHeroView(HeroData hero)
    {
        heroList.RefreshHeroView(hero);
    }

    private void UpdateMissions()
    {
        // The badge counts every mission entry that can be claimed.
        int missionNotification = MasterList<MissionMasterList, MissionEntry>.Instance.Entries.FindAll(x => x.CanBeClaimed).Count;
        questNotifications.Show(missionNotification);
        // Every banner is hidden first, then at most one is shown again; the quest-completed
        // banner takes precedence over the new-quest banner.
        questMessagesContainer.SetActive(false);
        questMessagesNewQuest.SetActive(false);
        questMessagesQuestCompleted.SetActive(false);

        notClaimedMissions = MasterList<MissionMasterList, MissionEntry>.Instance.GetNewMissionsNotClaimed(true, notClaimedMissions);
        if (notClaimedMissions.Count > 0)
        {
            questMessagesContainer.SetActive(true);
            questMessagesQuestCompleted.SetActive(true);            
        }
        else
        {
            newMissions = MasterList<MissionMasterList, MissionEntry>.Instance.GetNewMissionsAvailable(true, newMissions);
            if (newMissions.Count > 0)
            {
                questMessagesContainer.SetActive(true);
                questMessagesNewQuest.SetActive(true);
                // Only the first new mission's description is shown.
                questMessagesNewQuestDescription.SetTags(newMissions[0].DescriptionLocalizable);
            }
        }
    }

    private void ActivatePendingTutorials()
    {
        // Called every frame; it resumes the player's saved tutorial step when no tutorial is
        // running and skips silently if that step has no entry.
        if (!MonoBehaviorSingleton<TutorialManager>.Instance.IsActive && GameData.Instance.PlayerData.IsInTutorial)
        {
            TutorialStepEntry tutorialStep = MasterList<TutorialStepMasterList, TutorialStepEntry>.Instance.GetEntryByIdAndStep(GameData.Instance.PlayerData.ActiveTutorialId, GameData.Instance.PlayerData.ActiveTutorialStep);
            if (tutorialStep != null)
            {
                MonoBehaviorSingleton<TutorialManager>.Instance.ExecuteTutorial(tutorialStep, null);
            }
        }
    }

    private bool TryShowFirstTimeOffer()
    {
        if (GameData.Instance.PlayerData.IsFirstTimeOfferAvailable &&
            !promptedOffer)
        {
            ShopEntry shopEntry = MasterList<ShopMasterList, ShopEntry>.Instance.GetEntryById(GameConstants.FirstTimeOfferShopId);
            // A missing shop entry returns false without setting promptedOffer, so the second-time
            // offer and the later popups are still tried.
            if (shopEntry == null)
            {
                return false;
            }
            
            // Set before showing, so neither offer prompt appears again.
            promptedOffer = true;
            SpecialOfferPopup.Show(shopEntry, OnSpecialOfferPopupClosed);
            return true;
        }

        return false;
    }

    private bool TryShowSecondTimeOffer()
    {
        if (GameData.Instance.PlayerData.IsSecondTimeOfferAvailable &&
            !promptedOffer)
        {
            // Same as the first-time offer, with its own shop id; a missing entry leaves
            // promptedOffer unset.
            ShopEntry shopEntry = MasterList<ShopMasterList, ShopEntry>.Instance.GetEntryById(GameConstants.SecondTimeOfferShopId);
            if (shopEntry == null)
            {
                return false;
            }

            promptedOffer = true;
            SpecialOfferPopup.Show(shopEntry, OnSpecialOfferPopupClosed);
            return true;
        }

        return false;
    }

    public bool TryShowAppRater()
    {
        if (!canShowAppRater)
        {
            return false;
        }

        // Cleared before asking, so even if AppRaterManager shows nothing, the chance is used up
        // until a later init or refresh arms it again.
        canShowAppRater = false;
        return MonoBehaviorSingleton<AppRaterManager>.Instance.TryToShow();
    }

    private bool TryToShowDailyReward()
    {
        // Shown whenever daily reward data is present; while that data stays non-null it is
        // offered again on any frame with no popup open.
        if (GameData.Instance.DailyRewards != null)
        {
            GUI3DPopupManager.Instance.ShowPopup("DailyRewards");
            return true;
        }
        return false;
    }

    private bool TryToShowPvpWeeklyReward()
    {
        // Returning true while the request is in flight keeps the push-permission prompt from
        // running meanwhile.
        if (processingWeeklyRewards)
        {
            return true;
        }

        PlayerNotificationData weeklyRewardNotification = GameData.Instance.ActivePlayerNotifications.Find(x => x.NotificationType == PlayerNotificationType.PvpWeeklyReward);
        if (weeklyRewardNotification != null)
        {
            processingWeeklyRewards = true;
            waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");

            // Only the first matching notification is accepted in each request, stamped with the
            // current server time.
            PlayerNotificationRequestData requestData = new PlayerNotificationRequestData();
            requestData.NotificationId = weeklyRewardNotification.Id;
            requestData.ProcessMode = PlayerNotificationRequestType.ACCEPT;
            MonoBehaviorSingleton<GameServer>.Instance.ProcessNotifications(new List<PlayerNotificationRequestData>() {requestData},
                MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow(), OnPvpWeeklyRewardProcessed);

            return true;
        }
        return false;
    }

    private void OnPvpWeeklyRewardProcessed(bool res, List<PlayerNotificationResponseData> responses)
    {
        processingWeeklyRewards = false;
        if (waitingServerPopup != null)
        {
            waitingServerPopup.Close(PopupResult.Cancel, true);
            waitingServerPopup = null;
        }

        // The rewards popup appears only for a successful call that returns exactly one response
        // with at least one prize.
        if (res && responses.Count == 1 &&
            responses[0].prizesData != null && responses[0].prizesData.Length > 0)
        {
            RewardsClaimed.ShowPopup(responses[0].prizesData, RewardsClaimedType.Arena, null);
        }
    }

    private void OnSpecialOfferPopupClosed(GUI3DPopup popup, PopupResult result)
    {
        if (result == PopupResult.Confirm)
        {
            ForceRefresh();
        }
    }

    public static void ForceRefresh()
    {
        // Refreshes only if the singleton exists and its own GameObject is active (activeSelf, not
        // activeInHierarchy).
        if (GUI3DScreenSingleton<TeamScreen>.Instance && GUI3DScreenSingleton<TeamScreen>.Instance.gameObject.activeSelf)
        {
            GUI3DScreenSingleton<TeamScreen>.Instance.OnGui3DRefresh();
        }
    }

    public void UpdateOffers()
    {
        // All previous buttons go back to their pool first, so repeated calls do not stack
        // duplicates.
        for (int i = 0; i < offerButtons.Count; ++i)
        {
            offerButtons[i].GetComponent<PoolGameObject>().Return();
        }
        offerButtons.Clear();

        if (GameData.Instance.PlayerData.IsFirstTimeOfferAvailable)
        {
            // Buttons come from the pool named after the prefab; the order is first-time offer,
            // second-time offer, then each usable pack offer in list order.
            TeamOfferButton offerButton = MonoBehaviorSingleton<PoolManager>.Instance.GetPool(offerButtonPrefab.name).Retrieve().GetComponent<TeamOfferButton>();
            offerButton.InitFirstTimeOffer();
            Transform offerButtonTransform = offerButton.transform;
            offerButtonTransform.SetParent(offerButtonsContainer.transform);
            offerButtonTransform.localScale = Vector3.one;
            offerButtonTransform.localRotation = Quaternion.identity;
            offerButtonTransform.localPosition = Vector3.one;
            offerButtons.Add(offerButton);
        }

        if (GameData.Instance.PlayerData.IsSecondTimeOfferAvailable)
        {
            TeamOfferButton offerButton = MonoBehaviorSingleton<PoolManager>.Instance.GetPool(offerButtonPrefab.name).Retrieve().GetComponent<TeamOfferButton>();
            offerButton.InitSecondTimeOffer();
            Transform offerButtonTransform = offerButton.transform;
            offerButtonTransform.SetParent(offerButtonsContainer.transform);
            offerButtonTransform.localScale = Vector3.one;
            offerButtonTransform.localRotation = Quaternion.identity;
            offerButtonTransform.localPosition = Vector3.one;
            offerButtons.Add(offerButton);
        }

        // Pack offers are filtered by CanBeUsed against the current server time.
        int currentTime = MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow();
        if (GameData.Instance.ActivePackOffersData != null)
        {
            foreach (PackOfferData offer in GameData.Instance.ActivePackOffersData)
            {
                if (offer.CanBeUsed(currentTime))
                {
                    TeamOfferButton offerButton = MonoBehaviorSingleton<PoolManager>.Instance.GetPool(offerButtonPrefab.name).Retrieve().GetComponent<TeamOfferButton>();
                    offerButton.InitPackOffer(offer);
                    Transform offerButtonTransform = offerButton.transform;
                    offerButtonTransform.SetParent(offerButtonsContainer.transform);
                    offerButtonTransform.localScale = Vector3.one;
                    offerButtonTransform.localRotation = Quaternion.identity;
                    offerButtonTransform.localPosition = Vector3.one;
                    offerButtons.Add(offerButton);
                }
            }
        }
    }

    private void SetFilterToggleOn()
    {
        // If a toggle is already on, a sort has already been chosen, and nothing is changed.
        if (qualityButton.isOn ||powerupButton.isOn||factionButton.isOn)
        {
            return;
        }
        // Setting isOn fires that toggle's onValueChanged listener from OnAwake, which rebuilds
        // the list with that sort and scrolls to the first hero; the nested call returns early
        // here because a toggle is now on. None falls back to Quality.
        switch(GameSettings.Instance.heroesSortingType)
        {
            case SortingHeroesTypes.None:
            case SortingHeroesTypes.Quality:
                qualityButton.isOn = true;
                break;
            case SortingHeroesTypes.PowerRating:
                powerupButton.isOn = true;
                break;
            case SortingHeroesTypes.Faction:
                factionButton.isOn = true;
                break;
        }
    }

    public void ClearHeroes()
    {
        // Drops the cached hero views as well as destroying the shown ones, whereas OnDisable only
        // destroys them.
        heroList.ClearHeroesCache();
        heroList.DestroyHeroes(true);
    }
}
