/*
 * Schedules a weekly rewards information notification a given number of days after the current
 * server time.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationWeeklyRewards : LocalNotificationScheduledFromNowBase
{
  public LocalNotificationWeeklyRewards(int daysFromStartToFireNotification) : base("Info about weekly rewards.", "WEEKLY_REWARDS", daysFromStartToFireNotification)
  {
  }
}
