/*
 * Schedules an energy-full notification timed to the multiplayer energy refill, using the same
 * text keys and extra data as the single-player energy notification. WillSchedule caches the
 * player data and must be called before GetLocalNotification. It approves only after the start
 * tutorial, when all energies still need more than 2 seconds to fill and the multiplayer refill
 * takes over 30 minutes.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationMultiplayerEnergy : LocalNotificatioBase
{
  /// <summary>
  /// Refill seconds are divided by 60 before comparing, so anything over 1800 seconds qualifies.
  /// For example, 2400 seconds is 40 minutes and passes.
  /// </summary>
  private const float MINIMUM_MINUTES = 30f;
  private PlayerData playerDataInstance;

  public LocalNotificationMultiplayerEnergy()
  {
  }

  public override bool WillSchedule()
  {
    if (GameData.Instance.PlayerData == null)
    {
      return false;
    }
    this.playerDataInstance = GameData.Instance.PlayerData;
    bool refillTakesLong = this.playerDataInstance.GetSecondsToFillMultiplayerEnergy(MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow()) / 60f > LocalNotificationMultiplayerEnergy.MINIMUM_MINUTES;
    return this.playerDataInstance.IsTutorialFinished("TutorialStart") && this.playerDataInstance.GetSecondsToFillAllEnergies(MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow()) > 2 && refillTakesLong;
  }

  public override LocalNotificationAbs GetLocalNotification()
  {
    int serverTimeNow = MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow();
    return new LocalNotificationAbs() { fireDate = MonoBehaviorSingleton<GameServer>.Instance.GetLocalTimeFromServerTime(serverTimeNow + this.playerDataInstance.GetSecondsToFillMultiplayerEnergy(serverTimeNow)), extraData = "energy", title = GUI3DLocalization.Instance.GetText("LocalNotifications", "ENERGY_FULL_TITLE", "!NO_TEXT!"), body = GUI3DLocalization.Instance.GetText("LocalNotifications", "ENERGY_FULL_BODY", "!NO_TEXT!") };
  }
}
