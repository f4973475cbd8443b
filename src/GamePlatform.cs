using System;
using UnityEngine;

/// <summary>
/// The platform's game services (Game Center, Google Play) for the signed-in platform user.
/// </summary>
public class GamePlatform : MonoBehaviorSingleton<GamePlatform>
{
	/// <summary>
	/// Brings the platform up to date after a sign-in: each started achievement mission reports its
	/// progress in percent of its goal (a claimed one is at 100).
	/// </summary>
	public void UpdateEverything()
	{
		if (!Social.localUser.authenticated)
		{
			return;
		}
		foreach (PlayerMissionData mission in GameData.Instance.PlayerData.Missions)
		{
			MissionEntry entry = MasterList<MissionMasterList, MissionEntry>.Instance.GetEntryById(mission.MissionId);
			if (entry != null && entry.MissionType == MissionType.Achievement)
			{
				Social.ReportProgress(entry.Id, Math.Min(100.0, 100.0 * mission.Progress / entry.Goal), null);
			}
		}
	}

	public void ShowAchievements()
	{
		Social.ShowAchievementsUI();
	}
}
