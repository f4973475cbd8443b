/*
 * Schedules a join-guild notification a set number of days from now. It is scheduled only when the
 * base timing check passes, the guild feature is unlocked and the player has no guild yet.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LocalNotificatiosJoinGuild : LocalNotificationScheduledFromNowBase
{
  public LocalNotificatiosJoinGuild(int daysFromNowToFireNotification) : base("Join a guild if not joined.", "JOIN_GUILD", daysFromNowToFireNotification)
  {
  }

  public override bool WillSchedule()
  {
    if (base.WillSchedule() && GameData.Instance.PlayerData.IsFeatureUnlocked(PlayerFeature.Guild))
    {
      return GameData.Instance.PlayerData.GuildData == null;
    }
    return false;
  }
}
