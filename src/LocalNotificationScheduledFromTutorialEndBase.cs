/*
 * Base for notifications timed from the player's first tutorial completion rather than from now.
 * The fire date is firstTutorialFinishedTime plus whole days. WillSchedule skips any notification
 * whose fire date is not after the current server time. Title and body come from the
 * LocalNotifications table under the prefix followed by _TITLE and _BODY.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationScheduledFromTutorialEndBase : LocalNotificatioBase
{
  private string localizationIdPrefix;
  private string extraData = string.Empty;
  private int daysFromTutorialEndToFireNotification = 1;

  public LocalNotificationScheduledFromTutorialEndBase(string extraData, string localizationIdPrefix, int daysFromStartToFireNotification)
  {
    this.extraData = extraData;
    this.localizationIdPrefix = localizationIdPrefix;
    this.daysFromTutorialEndToFireNotification = daysFromStartToFireNotification;
  }

  private int GetFireDate()
  {
    // Reads PlayerData without a null check. For example, a tutorial finished at 500000 with 3
    // days gives 759200.
    return GameData.Instance.PlayerData.firstTutorialFinishedTime + 86400 * this.daysFromTutorialEndToFireNotification;
  }

  public override bool WillSchedule()
  {
    if (GameData.Instance.PlayerData == null)
    {
      return false;
    }
    return this.GetFireDate() > MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow();
  }

  /// <summary>
  /// GetFireDate reads PlayerData directly, so call this only after WillSchedule has confirmed that
  /// PlayerData exists.
  /// </summary>
  public override LocalNotificationAbs GetLocalNotification()
  {
    return new LocalNotificationAbs() { fireDate = MonoBehaviorSingleton<GameServer>.Instance.GetLocalTimeFromServerTime(this.GetFireDate()), extraData = this.extraData, title = GUI3DLocalization.Instance.GetText("LocalNotifications", this.localizationIdPrefix + "_TITLE", "!NO_TEXT!"), body = GUI3DLocalization.Instance.GetText("LocalNotifications", this.localizationIdPrefix + "_BODY", "!NO_TEXT!") };
  }
}
