/*
 * Schedules an upgrade-gears reminder a given number of days after the player first finished the
 * tutorial.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationUpgradeGears : LocalNotificationScheduledFromTutorialEndBase
{
  public LocalNotificationUpgradeGears(int daysFromStartToFireNotification) : base("Upgrade gears.", "UPGRADE_GEARS", daysFromStartToFireNotification)
  {
  }
}
