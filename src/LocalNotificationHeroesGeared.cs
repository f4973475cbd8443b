/*
 * Schedules a reminder to equip heroes with gear a set number of days after the first tutorial
 * finished.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationHeroesGeared : LocalNotificationScheduledFromTutorialEndBase
{
  public LocalNotificationHeroesGeared(int daysFromStartToFireNotification) : base("Equip heroes with gear.", "HEROES_GEARED", daysFromStartToFireNotification)
  {
  }
}
