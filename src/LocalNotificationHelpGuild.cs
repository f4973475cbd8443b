/*
 * Schedules a guild-help notification a set number of days from now, only when the player is in a
 * guild. The base check runs first, so PlayerData is known to be non-null before GuildData is
 * read.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificationHelpGuild : LocalNotificationScheduledFromNowBase
{
  public LocalNotificationHelpGuild(int daysFromNowToFireNotification) : base("Help members of guild.", "HELP_GUILD", daysFromNowToFireNotification)
  {
  }

  public override bool WillSchedule()
  {
    if (base.WillSchedule())
    {
      return GameData.Instance.PlayerData.GuildData != null;
    }
    return false;
  }
}
