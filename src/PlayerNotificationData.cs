using System.Collections.Generic;

/// <summary>
/// A message from the server waiting for the player's answer: a friend request (Friend is who asks)
/// or a reward (Prizes are granted on accept).
/// </summary>
public class PlayerNotificationData
{
	public string Id;
	public PlayerNotificationType NotificationType;
	public int ExpirationTime;
	public FriendData Friend;
	public List<ServerPrizeData> Prizes;

	public bool IsExpired(int serverTime)
	{
		return serverTime >= ExpirationTime;
	}
}
