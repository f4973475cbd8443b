/*
 * Shows missions in two tabs (daily, and all other kinds) and lets the player claim finished ones
 * through the game server. After a claim and its rewards popup, any newly unlocked missions are
 * started on the server before the list is rebuilt. SetSelectedTab serves as the general refresh:
 * it recomputes the badges and rebuilds the list for the current tab. The claim, mission-start and
 * platform-login flows share one waiting popup, which each callback closes. Update watches for a
 * new daily cycle and ticks the countdown to the next one about once a second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionsScreen : GUI3DScreen
{
    private enum MissionScreenTab
    {
        Daily,
        Mission
    }

    public Toggle toggleDaily;
    public GameObject dailyNotificationContainer;
    public GUI3DText dailyNotificationCounter;
    public GUI3DText[] dailyMissionsTimeTexts;
    public GameObject noDailyAvailableContainer;
    public Toggle toggleMission;
    public GameObject missionNotificationContainer;
    public GUI3DText missionNotificationCounter;
    public GameObject noMissionsAvailableContainer;
    public MissionsScrollList missionsScrollList;
    public Button googlePlayButton;
    public Button gameCenterButton;
    public Button editorButton;
    /// <summary>
    /// Last seen daily start time; Update compares it with player data to detect a new daily set
    /// and rebuild the list.
    /// </summary>
    private int currentDailyMissionStartTime = -1;

    /// <summary>
    /// One handle shared by the claim, mission-start and authentication flows; whichever callback
    /// runs closes it and clears it.
    /// </summary>
    private GUI3DPopup waitingServerPopup;

    /// <summary>
    /// Kept so the claim callback can find and refresh that mission's row.
    /// </summary>
    private MissionEntry claimingMission;

    /// <summary>
    /// Real-time threshold that limits countdown text updates to about one per second.
    /// </summary>
    private float nextUpdateTime;

    private MissionScreenTab selectedTab;

    protected override void OnAwake()
    {
        toggleDaily.onValueChanged.AddListener(OnToggleDailyValueChanged);
        toggleMission.onValueChanged.AddListener(OnToggleMissionValueChanged);
        // All three platform buttons share one handler; OnGui3DInit shows only those matching the
        // running platform.
        gameCenterButton.onClick.AddListener(OnPlatformAchievementsButton);
        googlePlayButton.onClick.AddListener(OnPlatformAchievementsButton);
        editorButton.onClick.AddListener(OnPlatformAchievementsButton);
    }

    protected override void OnGui3DInit()
    {
        // Setting isOn raises no change event if the toggle was already on, so the tab is also
        // selected explicitly.
        toggleDaily.isOn = true;
        SetSelectedTab(MissionScreenTab.Daily);
        currentDailyMissionStartTime = GameData.Instance.PlayerData.DailyMissionsStartTime;
        UpdateDailyMissionsTime();
        gameCenterButton.gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
        googlePlayButton.gameObject.SetActive(Application.platform == RuntimePlatform.Android);
        editorButton.gameObject.SetActive(Application.isEditor);
    }

    private void SetSelectedTab(MissionScreenTab tab)
    {
        selectedTab = tab;
        // Both placeholders are hidden first, so only the one passed to ShowMissions can reappear.
        missionsScrollList.ResetScroll();
        noMissionsAvailableContainer.SetActive(false);
        noDailyAvailableContainer.SetActive(false);
        // Badges are computed before the switch, which then hides the badge of the tab being
        // shown, leaving only the other tab's badge visible.
        UpdateNofications();
        switch (tab)
        {
            case MissionScreenTab.Daily:
                ShowMissions(new List<MissionType>
                {
                    MissionType.Daily
                }, noDailyAvailableContainer);

                dailyNotificationContainer.SetActive(false);
                break;
            case MissionScreenTab.Mission:
                // The Mission tab groups Normal, NormalAbsolute and Achievement missions.
                ShowMissions(new List<MissionType>
                {
                    MissionType.Normal,
                    MissionType.NormalAbsolute,
                    MissionType.Achievement
                }, noMissionsAvailableContainer);

                missionNotificationContainer.SetActive(false);
                break;
        }
    }

    private void OnToggleDailyValueChanged(bool value)
    {
        // Toggle groups fire for the toggle turning off as well; acting only on true gives one
        // rebuild per tab switch.
        if (value)
        {
            SetSelectedTab(MissionScreenTab.Daily);
        }
    }

    private void OnToggleMissionValueChanged(bool value)
    {
        if (value)
        {
            SetSelectedTab(MissionScreenTab.Mission);
        }
    }

    private void ShowMissions(List<MissionType> missionTypes, GameObject noAvailableContainer)
    {
        // Only in-progress missions of the requested types are listed; an empty result shows the
        // tab's placeholder.
        List<MissionEntry> visibleMissions = MasterList<MissionMasterList, MissionEntry>.Instance.Entries.FindAll(delegate(MissionEntry x)
        {
            return missionTypes.Contains(x.MissionType) && x.InProgress;
        });
        noAvailableContainer.SetActive(visibleMissions.Count == 0);
        missionsScrollList.Init(SoryListByMissionsDone(visibleMissions), OnMissionClicked);
    }

    private void OnMissionClicked(MissionEntry mission)
    {
        // Clicks on missions that cannot be claimed are ignored.
        if (mission.CanBeClaimed)
        {
            waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");
            claimingMission = mission;
            MonoBehaviorSingleton<GameServer>.Instance.ClaimMission(mission, MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow(), OnMissionClaimed);
        }
    }

    private void OnMissionClaimed(bool res, PrizeResult[] prizes)
    {
        // The popup closes whatever the result; on failure nothing else happens and the list is
        // not rebuilt.
        if (waitingServerPopup)
        {
            waitingServerPopup.Close(PopupResult.Cancel, close: true);
            waitingServerPopup = null;
        }
        if (res)
        {
            // Only the claimed row is refreshed here; the full rebuild waits until the rewards
            // popup closes.
            if (claimingMission != null)
            {
                MissionGUI missionGUI = missionsScrollList.GetItemFromDataItem(claimingMission);
                if (missionGUI)
                {
                    missionGUI.Refresh();
                }
            }
            MonoBehaviorSingleton<SoundManager>.Instance.PlayGui(SndIdGame.SND_CLAIM_MISSION);
            RewardsClaimed.ShowPopup(prizes, RewardsClaimedType.Normal, OnCloseRewardsClaimPopUp);
        }
    }

    private void OnCloseRewardsClaimPopUp(GUI3DPopup popup, PopupResult result)
    {
        // Unlocked missions are started one after another; only the last call gets a callback,
        // which closes the popup and rebuilds. For example, with 3 unlocked, indices 0 and 1 pass
        // null and index 2 passes OnLastMissionStarted.
        if (MasterList<MissionMasterList, MissionEntry>.Instance.GetUnlockedMissions(null).Count > 0)
        {
            waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");
            List<MissionEntry> unlockedMissions = MasterList<MissionMasterList, MissionEntry>.Instance.GetUnlockedMissions(null);
            for (int i = 0; i < unlockedMissions.Count; i++)
            {
                if (i == unlockedMissions.Count - 1)
                {
                    MonoBehaviorSingleton<GameServer>.Instance.StartMission(unlockedMissions[i], MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow(), OnLastMissionStarted);
                }
                else
                {
                    MonoBehaviorSingleton<GameServer>.Instance.StartMission(unlockedMissions[i], MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow(), null);
                }
            }
        }
        else
        {
            // With nothing to start, the current tab is rebuilt right away.
            SetSelectedTab(selectedTab);
        }
    }

    private void OnLastMissionStarted(bool res)
    {
        if (waitingServerPopup)
        {
            waitingServerPopup.Close(PopupResult.Cancel, close: true);
            waitingServerPopup = null;
        }
        // On failure the popup closes but the list keeps its old contents.
        if (res)
        {
            SetSelectedTab(selectedTab);
        }
    }

    public void Update()
    {
        // A changed start time means a new daily set, so the current tab is rebuilt.
        if (currentDailyMissionStartTime != GameData.Instance.PlayerData.DailyMissionsStartTime)
        {
            currentDailyMissionStartTime = GameData.Instance.PlayerData.DailyMissionsStartTime;
            SetSelectedTab(selectedTab);
        }

        if (Time.realtimeSinceStartup > nextUpdateTime)
        {
            UpdateDailyMissionsTime();
        }
    }

    private void UpdateDailyMissionsTime()
    {
        // Seconds left equal the start time plus one day (86400) minus server time now; for
        // example, a start of 1000 and a current time of 50000 leave 37400 seconds.
        int secondsToRefresh = GameData.Instance.PlayerData.DailyMissionsStartTime + 86400 - MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow();
        string text = string.Empty;
        if (secondsToRefresh > 0)
        {
            text = DateUtil.FormatTimeToHMS(secondsToRefresh);
        }
        else
        {
            // Once the day has run out, a localized refreshing text replaces the countdown.
            text = GUI3DLocalization.Instance.GetText("MissionScreen", "REFRESHING", "REFRESHING");
        }
        for (int i = 0; i < dailyMissionsTimeTexts.Length; i++)
        {
            dailyMissionsTimeTexts[i].SetTags(text);
        }
        nextUpdateTime = Time.realtimeSinceStartup + 1f;
    }

    private void UpdateNofications()
    {
        // Badges count claimable missions whatever their progress state; the second group counts
        // every non-Daily type, not only the three the Mission tab lists.
        int dailyCount = MasterList<MissionMasterList, MissionEntry>.Instance.Entries.FindAll(delegate(MissionEntry x)
        {
            return x.CanBeClaimed && x.MissionType == MissionType.Daily;
        }).Count;
        int missionCount = MasterList<MissionMasterList, MissionEntry>.Instance.Entries.FindAll(delegate(MissionEntry x)
        {
            return x.CanBeClaimed && x.MissionType != MissionType.Daily;
        }).Count;
        if (dailyCount > 0)
        {
            dailyNotificationContainer.SetActive(true);
            // Counts above 9 show "+": 9 shows "9", 12 shows "+".
            if (dailyCount <= 9)
            {
                dailyNotificationCounter.SetTags(dailyCount.ToString());
            }
            else
            {
                dailyNotificationCounter.SetTags("+");
            }
        }
        else
        {
            dailyNotificationContainer.SetActive(false);
        }
        if (missionCount > 0)
        {
            missionNotificationContainer.SetActive(true);
            if (missionCount <= 9)
            {
                missionNotificationCounter.SetTags(missionCount.ToString());
            }
            else
            {
                missionNotificationCounter.SetTags("+");
            }
        }
        else
        {
            missionNotificationContainer.SetActive(false);
        }
    }

    /// <summary>
    /// Puts claimable missions first and the rest after, each group keeping its original order. The
    /// passed list is modified: the claimable entries are removed from it.
    /// </summary>
    private List<MissionEntry> SoryListByMissionsDone(List<MissionEntry> missions)
    {
        List<MissionEntry> sortedMissions = new List<MissionEntry>();

        int missionsCount = missions.Count;

        foreach (MissionEntry mission in missions)
        {
            if (mission.CanBeClaimed)
            {
                sortedMissions.Add(mission);
            }
        }

        foreach (MissionEntry mission in sortedMissions)
        {
            if (missions.Contains(mission))
            {
                missions.Remove(mission);
            }
        }

        // Logs a warning if the two parts no longer add up to the input count.
        if (sortedMissions.Count + missions.Count != missionsCount)
        {
            Debug.LogWarning("Error on sorting lists");
        }

        foreach (MissionEntry mission in missions)
        {
            sortedMissions.Add(mission);
        }

        return sortedMissions;
    }

    private void OnPlatformAchievementsButton()
    {
        // If already signed in, the achievements are shown directly; otherwise sign-in is
        // requested and OnSocialAuthenticated continues the flow.
        if (MonoBehaviorSingleton<SocialChecker>.Instance.Authenticated)
        {
            MonoBehaviorSingleton<GamePlatform>.Instance.ShowAchievements();
        }
        else
        {
            waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");
            MonoBehaviorSingleton<SocialChecker>.Instance.Authenticate(OnSocialAuthenticated);
        }
    }

    private void OnSocialAuthenticated(bool res)
    {
        if (waitingServerPopup)
        {
            waitingServerPopup.Close(PopupResult.Cancel, close: true);
            waitingServerPopup = null;
        }
        // On success, social features are switched on and platform data is updated before the
        // achievements open; on failure only the popup closes.
        if (res)
        {
            MonoBehaviorSingleton<SocialChecker>.Instance.SocialEnabled = true;
            MonoBehaviorSingleton<GamePlatform>.Instance.UpdateEverything();
            MonoBehaviorSingleton<GamePlatform>.Instance.ShowAchievements();
        }
    }
}
