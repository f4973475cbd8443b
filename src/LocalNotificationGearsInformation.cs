/*
 * Hands the caller's extra data, localization key prefix and day offset straight to the
 * tutorial-end scheduler, so each instance carries its own text keys and delay.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationGearsInformation : LocalNotificationScheduledFromTutorialEndBase
{
  public LocalNotificationGearsInformation(string extraData, string localizationIdPrefix, int daysFromStartToFireNotification) : base(extraData, localizationIdPrefix, daysFromStartToFireNotification)
  {
  }
}
