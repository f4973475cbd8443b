/*
 * Schedules a power-up notification a set number of days after the current server time.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationPowerUp : LocalNotificationScheduledFromNowBase
{
  public LocalNotificationPowerUp(int daysFromStartToFireNotification) : base("Power up.", "POWER_UP", daysFromStartToFireNotification)
  {
  }
}
