/*
 * Tests platform sign-in and player-engagement services against scripted fakes: Google Play
 * sign-in through SocialChecker, iCloud identity through ICloudManager, spender profiling from
 * play-games stats, the Helpshift wrapper and scheduled local reminders. Each test picks a device
 * with Device and sets fake platform switches such as Social.SignInSucceeds or the iCloudIdBinding
 * fields. It then advances the frame loop with Frames so that coroutine-driven code can finish.
 * Callback results are collected into lists so the asserts show both whether a callback fired and
 * when.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Helpshift;
using UnityEngine;
using Xunit;

public class PlatformJobsTests : GameTest
{
	[Fact]
	public void J27_SocialSignIn()
	{
		Device(RuntimePlatform.Android);
		Social.SignInSucceeds = true;
		var checker = Scene<SocialChecker>(s => s.useSocial = true);
		var results = new List<bool>();
		// One frame lets the scene's start-up code run before Authenticate is called.
		Frames();
		checker.Authenticate(results.Add);
		// After 60 frames the sign-in is still pending: results is empty and Authenticating is
		// true. The callback arrives only after ten more frames, so completion comes between frame
		// 60 and frame 70.
		Frames(60);
		Assert.Empty(results);
		Assert.True(checker.Authenticating);
		Frames(10);
		Assert.Equal(new[] { true }, results);
		Assert.True(checker.Authenticated);
		var label = Scene<SocialPlatformNameFormatter>(f =>
		{
			f.GetComponent<GUI3DText>().xml = "GameSettings";
			f.GetComponent<GUI3DText>().id = "SIGN_IN_WITH";
		});
		// The language is set after the label exists, so the label text is filled from the
		// SIGN_IN_WITH entry with the Android platform name.
		GUI3DLocalization.Instance.SetCurrentLanguage("en-US");
		Assert.Equal("Sign in with Google Play", label.GetComponent<GUI3DText>().text);
		// SignOut records the opt-out in PlayerPrefs "socialEnabled" as 0; the read defaults to 1,
		// so 0 proves it was written. Because of it, a later application-focus event must not
		// start a new sign-in.
		checker.SignOut();
		Assert.False(checker.Authenticated);
		Assert.False(Social.localUser.authenticated);
		Assert.Equal(0, PlayerPrefs.GetInt("socialEnabled", 1));
		FrameDriver.SendApplicationFocus(true);
		Frames(5);
		Assert.False(checker.Authenticating);
	}

	[Fact]
	public void SocialChecker_QueuesCallersAndChecksLogOut()
	{
		Device(RuntimePlatform.Android);
		var checker = Scene<SocialChecker>();
		var results = new List<string>();
		// The first caller registers while sign-in is set to fail and the second after
		// SignInSucceeds is flipped, yet both receive false. The attempt started by the first call
		// therefore decides the outcome for every queued caller.
		checker.Authenticate(ok => results.Add("a" + ok));
		Social.SignInSucceeds = true;
		checker.Authenticate(ok => results.Add("b" + ok));
		Assert.False(Social.localUser.authenticated);
		Frames(70);
		Assert.Equal(new[] { "aFalse", "bFalse" }, results);
		Social.SignInSucceeds = false;
		// The user is already authenticated. Caller "c" is still not answered synchronously (the
		// count stays 2) and gets true only after frames run. Caller "d" is answered at once
		// because authentication is already known.
		Social.User.authenticated = true;
		checker.Authenticate(ok => results.Add("c" + ok));
		Assert.Equal(2, results.Count);
		Frames(70);
		checker.Authenticate(ok => results.Add("d" + ok));
		Assert.Equal(new[] { "aFalse", "bFalse", "cTrue", "dTrue" }, results);
		// With the log-out check active, a resume event while the user is no longer authenticated
		// leaves SocialEnabled true for two frames. It turns false on the next frame, which also
		// clears Authenticated.
		checker.ActivateCheckLogOut();
		Social.User.authenticated = false;
		FrameDriver.SendApplicationPause(false);
		Frames(2);
		Assert.True(checker.SocialEnabled);
		Frames();
		Assert.False(checker.SocialEnabled);
		Assert.False(checker.Authenticated);
	}

	[Fact]
	public void J28_ICloudSignIn()
	{
		Device(RuntimePlatform.IPhonePlayer);
		iCloudIdBinding.RecordName = "_rec42";
		iCloudIdBinding.FinishLoading = false;
		var results = new List<bool>();
		// Two callers register while iCloud data is still loading, but finishing the load adds a
		// single true result. A third call after success answers immediately.
		ICloudManager.Instance.Authenticate(results.Add);
		ICloudManager.Instance.Authenticate(results.Add);
		Frames(3);
		Assert.Empty(results);
		iCloudIdBinding.FinishLoading = true;
		Frames();
		Assert.Equal(new[] { true }, results);
		// The loaded record name becomes the account alias id.
		Assert.Equal("_rec42", PlatformLoginData.Instance.GetAccountAliasId());
		ICloudManager.Instance.Authenticate(results.Add);
		Assert.Equal(new[] { true, true }, results);
	}

	[Fact]
	public void ICloudManager_NullRecordIsNotSignedIn()
	{
		Device(RuntimePlatform.IPhonePlayer);
		// A record name of "NULL" counts as not signed in: the callback gets false and the alias
		// id is empty. A later Authenticate with a real record succeeds, so the failure is not
		// remembered.
		iCloudIdBinding.RecordName = "NULL";
		iCloudIdBinding.FinishLoading = true;
		bool? result = null;
		ICloudManager.Instance.Authenticate(ok => result = ok);
		Frames();
		Assert.False(result);
		Assert.False(ICloudManager.Instance.Authenticated);
		Assert.Equal(string.Empty, PlatformLoginData.Instance.GetAccountAliasId());

		// Signing in again after the account is set up
		iCloudIdBinding.RecordName = "_rec42";
		ICloudManager.Instance.Authenticate(ok => result = ok);
		Frames();
		Assert.True(result);
	}

	[Fact]
	public void J29_SpenderProfile()
	{
		Device(RuntimePlatform.Android);
		Social.SignInSucceeds = true;
		PlayGamesPlatform.Stats = new PlayerStats { Valid = true, SpendProbability = 0.35f };
		var profile = PlayerProfileManager.Instance;
		// Before sign-in, UpdatePlayerProfile leaves IsSpender false even with valid stats at
		// probability 0.35.
		profile.UpdatePlayerProfile();
		Assert.False(profile.IsSpender);
		SocialChecker.Instance.Authenticate(null);
		Frames(70);
		profile.UpdatePlayerProfile();
		Assert.True(profile.IsSpender);
		// A probability of 0.35 marks a spender and 0.25 clears the mark.
		PlayGamesPlatform.Stats.SpendProbability = 0.25f;
		profile.UpdatePlayerProfile();
		Assert.False(profile.IsSpender);
		// After SetSpender(true), none of these changes IsSpender: a negative probability, null
		// stats, or, in a Production build, a stats object that doesn't set Valid.
		profile.SetSpender(true);
		PlayGamesPlatform.Stats.SpendProbability = -1f;
		profile.UpdatePlayerProfile();
		PlayGamesPlatform.Stats = null;
		profile.UpdatePlayerProfile();
		Assert.True(profile.IsSpender);
		PlayGamesPlatform.Stats = new PlayerStats { SpendProbability = 0.1f };
		BlackLordInfo.Instance.buildType = BlackLordInfo.BuildTypeSelector.Production;
		profile.UpdatePlayerProfile();
		Assert.True(profile.IsSpender);
	}

	[Fact]
	public void J30_Helpshift()
	{
		Device(RuntimePlatform.Android);
		StartServer();
		// HelpshiftSdk is the plugin fake and HelpshiftSDK the game wrapper. The wrapper picks up
		// the count of 3 when created and only sees 5 after UpdateNotificationsCount.
		var sdk = HelpshiftSdk.getInstance();
		sdk.NotificationCount = 3;
		var help = HelpshiftSDK.Instance;
		Assert.Equal("YOUR_HELPSHIFT_ANDROID_APP_ID", sdk.AppId);
		Assert.Equal(3, help.NotificationsCount);
		sdk.NotificationCount = 5;
		help.UpdateNotificationsCount();
		Assert.Equal(5, help.NotificationsCount);
		// Identifier and metadata values come from the player data of the started server.
		help.UpdateUserIdentifier();
		help.UpdateMetadata();
		Assert.Equal("player1", sdk.UserIdentifier);
		Assert.Equal(4, sdk.LastMetadata["user-level"]);
		Assert.Equal("US", sdk.LastMetadata["user-country-code"]);
		Assert.Equal(40, sdk.LastMetadata["user-battles-count"]);
		Assert.Equal("0.00", sdk.LastMetadata["user-iap-total-dollars"]);
		help.ShowFAQs();
		Assert.Equal("FAQs", sdk.LastShownScreen);
		help.ShowContactSupport();
		Assert.Equal("Conversation", sdk.LastShownScreen);
	}

	[Fact]
	public void HelpshiftSDK_EditorSkipsThePluginAndBadCountsAreKept()
	{
		// No Device call is made, so this runs as the editor. Wrapper calls don't reach the
		// plugin, and the fields nulled beforehand stay null.
		StartServer();
		var sdk = HelpshiftSdk.getInstance();
		sdk.AppId = null;
		sdk.LastMetadata = null;
		sdk.LastShownScreen = null;
		var help = HelpshiftSDK.Instance;
		help.UpdateUserIdentifier();
		help.UpdateMetadata();
		help.ShowFAQs();
		help.UpdateNotificationsCount();
		Assert.Null(sdk.AppId);
		Assert.Null(sdk.LastMetadata);
		Assert.Null(sdk.LastShownScreen);
		// Counts arrive as strings: "2" is parsed and stored, and the unparsable "two" is ignored,
		// leaving 2.
		help.didReceiveInAppNotificationCount("2");
		help.didReceiveNotificationCount("two");
		Assert.Equal(2, help.NotificationsCount);
	}

	[Fact]
	public void J31_LocalNotifications()
	{
		var server = StartServer();
		GUI3DLocalization.Instance.SetCurrentLanguage("en-US");
		int now = server.GetServerTimeNow();
		// The tutorial finished one day (86400 s) before server now, which makes the time-gated
		// reminders eligible.
		GameData.Instance.PlayerData.firstTutorialFinishedTime = now - 86400;
		var reminders = new (LocalNotificatioBase reminder, int fire, string extra, string title)[]
		{
			(new LocalNotificationEnergy(), now + 40 * 360, "energy", "Energy full"),
			(new LocalNotificationMultiplayerEnergy(), now + 5 * 1200, "energy", "Energy full"),
			(new LocalNotificationComeBack(3), now + 3 * 86400, "Tell to play again.", "We miss you"),
			(new LocalNotificationHelpGuild(1), now + 86400, "Help members of guild.", "Help your guild"),
			(new LocalNotificationPromote(2), now + 2 * 86400, "Promote.", "Promote"),
			(new LocalNotificationSkills(2), now + 86400, "Info about skills.", "Skills"),
			(new LocalNotificationsFactionSystem(3), now + 2 * 86400, "Explain Faction system.", "Factions"),
			(new LocalNotificationGearsInformation("gears", "GEAR_SETS", 2), now + 86400, "gears", "Gear sets"),
		};
		// Each reminder must schedule and carry the expected extra data and title. Its body must
		// not contain "NO_TEXT". Its fire date must fall within two seconds of the expected Unix
		// time converted to local time.
		foreach (var r in reminders)
		{
			Assert.True(r.reminder.WillSchedule(), r.extra);
			var notification = r.reminder.GetLocalNotification();
			Assert.Equal(r.extra, notification.extraData);
			Assert.Equal(r.title, notification.title);
			Assert.DoesNotContain("NO_TEXT", notification.body);
			Assert.InRange((notification.fireDate - DateTimeOffset.FromUnixTimeSeconds(r.fire).LocalDateTime).TotalSeconds, -2, 2);
		}
	}

	[Fact]
	public void LocalNotifications_SkipWhenNothingToRemind()
	{
		var server = StartServer();
		var player = GameData.Instance.PlayerData;
		// With the energy amount at 40, the energy reminder does not schedule.
		player.SinglePlayerEnergy.Amount = 40;
		Assert.False(new LocalNotificationEnergy().WillSchedule());
		Assert.False(new LocalNotificationSkills(2).WillSchedule());
		Assert.False(new LocalNotificationComeBack(0).WillSchedule());
		Assert.False(new LocalNotificatiosJoinGuild(1).WillSchedule());
		// The join-guild reminder schedules only when GuildData is null, and the help-guild
		// reminder then has nothing to schedule.
		player.GuildData = null;
		Assert.True(new LocalNotificatiosJoinGuild(1).WillSchedule());
		Assert.False(new LocalNotificationHelpGuild(1).WillSchedule());
		player.FinishedTutorials.Clear();
		Assert.False(new LocalNotificationMultiplayerEnergy().WillSchedule());
		// With PlayerData null, the power-up reminder reports false rather than scheduling.
		GameData.Instance.PlayerData = null;
		Assert.False(new LocalNotificationPowerUp(1).WillSchedule());
	}
}
