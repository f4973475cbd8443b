/*
 * Schedules a notification for when single-player energy is full. WillSchedule must run first,
 * because it caches the player data that GetLocalNotification later reads. It approves only when
 * the start tutorial is done, all energies still need more than 2 seconds to fill, and the
 * single-player refill takes over 120 minutes.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationEnergy : LocalNotificatioBase
{
  /// <summary>
  /// The refill seconds are divided by 60 before this comparison. 9000 seconds is 150 minutes and
  /// qualifies; 7200 seconds is exactly 120 and does not.
  /// </summary>
  private const float MINIMUM_MINUTES = 120f;
  private PlayerData playerDataInstance;

  public LocalNotificationEnergy()
  {
  }

  public override bool WillSchedule()
  {
    if (GameData.Instance.PlayerData == null)
    {
      return false;
    }
    this.playerDataInstance = GameData.Instance.PlayerData;
    bool refillTakesLong = this.playerDataInstance.GetSecondsToFillSinglePlayerEnergy(MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow()) / 60f > LocalNotificationEnergy.MINIMUM_MINUTES;
    return this.playerDataInstance.IsTutorialFinished("TutorialStart") && this.playerDataInstance.GetSecondsToFillAllEnergies(MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow()) > 2 && refillTakesLong;
  }

  public override LocalNotificationAbs GetLocalNotification()
  {
    int serverTimeNow = MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow();
    return new LocalNotificationAbs() { fireDate = MonoBehaviorSingleton<GameServer>.Instance.GetLocalTimeFromServerTime(serverTimeNow + this.playerDataInstance.GetSecondsToFillSinglePlayerEnergy(serverTimeNow)), extraData = "energy", title = GUI3DLocalization.Instance.GetText("LocalNotifications", "ENERGY_FULL_TITLE", "!NO_TEXT!"), body = GUI3DLocalization.Instance.GetText("LocalNotifications", "ENERGY_FULL_BODY", "!NO_TEXT!") };
  }
}
