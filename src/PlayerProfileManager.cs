/*
 * Holds a spender flag for the player, set either directly through SetSpender or from Google Play
 * Games player statistics. UpdatePlayerProfile requests the statistics only when the social
 * checker reports the player as authenticated. The callback logs the statistics and updates the
 * flag only in Dev, QA and Sandbox builds. In any other build the flag keeps whatever SetSpender
 * last stored, or false if it was never set.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class PlayerProfileManager : MonoBehaviorSingleton<PlayerProfileManager>
{
  private bool spender;

  public PlayerProfileManager()
  {
  }

  public bool IsSpender
  {
    get
    {
      return this.spender;
    }
  }

  public void UpdatePlayerProfile()
  {
    if (!MonoBehaviorSingleton<SocialChecker>.Instance.Authenticated)
    {
      return;
    }
    PlayGamesPlatform.Instance.GetPlayerStats(this.OnGooglePlayGamePlayerStats);
  }

  private void OnGooglePlayGamePlayerStats(CommonStatusCodes status, PlayerStats playerStats)
  {
    BlackLordInfo.BuildTypeSelector buildTypeSelector = MonoBehaviorSingleton<BlackLordInfo>.Instance.GetBuildTypeSelector();
    if (buildTypeSelector != BlackLordInfo.BuildTypeSelector.Dev && buildTypeSelector != BlackLordInfo.BuildTypeSelector.QA && buildTypeSelector != BlackLordInfo.BuildTypeSelector.Sandbox)
    {
      return;
    }
    Debug.Log("OnGooglePlayGamePlayerStats - Status: " + status);
    if (playerStats != null)
    {
      Debug.LogFormat("PlayerStats: Valid: {0} NumberOfPurchases: {1} AvgSessonLength: {2} DaysSinceLastPlayed: {3} NumberOfSessions: {4} SessPercentile: {5} SpendPercentile: {6} SpendProbability: {7} ChurnProbability: {8}", playerStats.Valid, playerStats.NumberOfPurchases, playerStats.AvgSessonLength, playerStats.DaysSinceLastPlayed, playerStats.NumberOfSessions, playerStats.SessPercentile, playerStats.SpendPercentile, playerStats.SpendProbability, playerStats.ChurnProbability);
      // A negative spend probability returns here and leaves the flag unchanged.
      if (playerStats.SpendProbability < 0f)
      {
        return;
      }
      // The probability is a fraction and is scaled to a percentage before comparing. A value of
      // 0.25 becomes 25, which counts as a spender when the constant is 25 or less.
      this.spender = playerStats.SpendProbability * 100f >= GameConstants.AndroidMinSpendProbabilityForSpender;
    }
    else
    {
      Debug.Log("PlayerStats: null");
    }
  }

  public void SetSpender(bool spender)
  {
    this.spender = spender;
  }
}
