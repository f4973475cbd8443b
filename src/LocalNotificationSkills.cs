/*
 * Schedules a skills information notification a set number of days after the first tutorial ended.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationSkills : LocalNotificationScheduledFromTutorialEndBase
{
  public LocalNotificationSkills(int daysFromStartToFireNotification) : base("Info about skills.", "SKILLS", daysFromStartToFireNotification)
  {
  }
}
