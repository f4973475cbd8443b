/*
 * Schedules a faction system explanation a given number of days after the player's first tutorial
 * completion.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationsFactionSystem : LocalNotificationScheduledFromTutorialEndBase
{
  public LocalNotificationsFactionSystem(int daysFromStartToFireNotification) : base("Explain Faction system.", "FACTION_SYSTEM", daysFromStartToFireNotification)
  {
  }
}
