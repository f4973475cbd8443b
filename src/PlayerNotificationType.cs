/// <summary>
/// Notification kinds: friend requests and weekly PvP rewards.
/// </summary>
public enum PlayerNotificationType
{
	FriendRequest,
	PvpWeeklyReward
}
