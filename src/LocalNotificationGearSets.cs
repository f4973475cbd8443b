/*
 * Schedules a gear-set information notification a set number of days after the player first
 * finished the tutorial.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationGearSets : LocalNotificationScheduledFromTutorialEndBase
{
  public LocalNotificationGearSets(int daysFromStartToFireNotification) : base("Info about gear sets.", "GEAR_SETS", daysFromStartToFireNotification)
  {
  }
}
