/*
 * Schedules a promote notification a given number of days after the current server time.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationPromote : LocalNotificationScheduledFromNowBase
{
  public LocalNotificationPromote(int daysFromStartToFireNotification) : base("Promote.", "PROMOTE", daysFromStartToFireNotification)
  {
  }
}
