using System.Collections.Generic;

/// <summary>
/// The player's friends and the friend requests the player has sent.
/// </summary>
public class FriendListData
{
	public List<FriendData> Friends;
	public List<FriendRequestData> Requests;

	/// <summary>
	/// A player can be requested once, and not when already a friend.
	/// </summary>
	public bool CanRequestFriend(string playerId)
	{
		return !Friends.Exists(x => x.playerId == playerId) && !Requests.Exists(x => x.playerId == playerId);
	}
}
