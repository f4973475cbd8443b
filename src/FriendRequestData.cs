/// <summary>
/// A friend request the player has sent.
/// </summary>
public class FriendRequestData
{
	public string playerId;
	public string playerName;
	public int ExpirationTime;

	public bool IsExpired(int serverTime)
	{
		return serverTime >= ExpirationTime;
	}
}
