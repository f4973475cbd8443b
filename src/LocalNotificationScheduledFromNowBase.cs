/*
 * Base for notifications that fire a fixed number of days after the moment they are scheduled.
 * Title and body are looked up in the LocalNotifications table under the prefix followed by _TITLE
 * and _BODY. Subclasses supply the extra data, key prefix and day count, and some add conditions
 * on top of WillSchedule.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationScheduledFromNowBase : LocalNotificatioBase
{
  private string localizationIdPrefix;
  private string extraData = string.Empty;
  private int daysFromStartToFireNotification = 1;

  public LocalNotificationScheduledFromNowBase(string extraData, string localizationIdPrefix, int daysFromStartToFireNotification)
  {
    this.extraData = extraData;
    this.localizationIdPrefix = localizationIdPrefix;
    this.daysFromStartToFireNotification = daysFromStartToFireNotification;
  }

  private int GetFireDate()
  {
    // Works in server seconds with 86400 per day, so 2 days from a time of 1000 gives 173800.
    return MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow() + 86400 * this.daysFromStartToFireNotification;
  }

  public override bool WillSchedule()
  {
    if (GameData.Instance.PlayerData == null)
    {
      return false;
    }
    // The fire date is computed from the current time, so this passes only when the day count is
    // positive.
    return this.GetFireDate() > MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow();
  }

  public override LocalNotificationAbs GetLocalNotification()
  {
    return new LocalNotificationAbs() { fireDate = MonoBehaviorSingleton<GameServer>.Instance.GetLocalTimeFromServerTime(this.GetFireDate()), extraData = this.extraData, title = GUI3DLocalization.Instance.GetText("LocalNotifications", this.localizationIdPrefix + "_TITLE", "!NO_TEXT!"), body = GUI3DLocalization.Instance.GetText("LocalNotifications", this.localizationIdPrefix + "_BODY", "!NO_TEXT!") };
  }
}
