/*
 * Schedules a notification asking the player to come back a set number of days after the current
 * server time.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationComeBack : LocalNotificationScheduledFromNowBase
{
  public LocalNotificationComeBack(int daysFromStartToFireNotification) : base("Tell to play again.", "COME_BACK", daysFromStartToFireNotification)
  {
  }
}
