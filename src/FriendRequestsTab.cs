/*
 * Shows pending friend requests and sends accept or reject for them. RefreshList merges unexpired
 * friend-request notifications with unexpired entries of FriendListData.Requests into one list. A
 * click finds the matching notification by playerId, hides the list and calls
 * ProcessNotifications; the callback rebuilds the list on success. waitingServer lets only one
 * call run at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FriendRequestsTab : FriendTab
{
	public FriendRequestScrollList friendScrollList;
	public GameObject processing;

	private bool waitingServer;

	public override void Awake()
	{
		base.Awake();

		processing.SetActive(false);
	}

	protected override void OnShow()
	{
		RefreshList();
	}

	private void RefreshList()
	{
		var itemsList = new List<FriendData>();

		// Server time is read once, so every entry is judged against the same instant.
		var serverTimeNow = MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow();

		foreach (var notification in GameData.Instance.ActivePlayerNotifications.FindAll(x => x.NotificationType == PlayerNotificationType.FriendRequest))
		{
			if (!notification.IsExpired(serverTimeNow))
			{
				itemsList.Add(notification.Friend);
			}
		}

		foreach (var request in GameData.Instance.PlayerData.FriendListData.Requests)
		{
			if (!request.IsExpired(serverTimeNow))
			{
				// Entries from Requests become bare FriendData with only an id and a name. Without
				// a matching notification, FriendRequestButton disables both buttons on their
				// rows.
				var friend = new FriendData();
				friend.playerId = request.playerId;
				friend.name = request.playerName;
				friend.hero = null;
				friend.heroRunes = null;

				itemsList.Add(friend);
			}
		}

		friendScrollList.Init(itemsList, OnFriendAcceptRequestClicked, OnFriendRejectRequestClicked);
	}

	private void OnFriendAcceptRequestClicked(FriendData friend)
	{
		if (waitingServer)
		{
			return;
		}

		var notificationToAccept = GameData.Instance.ActivePlayerNotifications.Find(x => x.NotificationType == PlayerNotificationType.FriendRequest && x.Friend.playerId == friend.playerId);
		// With no matching notification nothing is sent, and the list stays as it is.
		if (notificationToAccept != null)
		{
			waitingServer = true;
			processing.SetActive(true);
			friendScrollList.Hide();
			MonoBehaviorSingleton<GameServer>.Instance.ProcessNotifications(notificationToAccept, PlayerNotificationRequestType.ACCEPT, MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow(), OnNotificationProcessed);
		}
	}

	private void OnFriendRejectRequestClicked(FriendData friend)
	{
		if (waitingServer)
		{
			return;
		}

		var notificationToReject = GameData.Instance.ActivePlayerNotifications.Find(x => x.NotificationType == PlayerNotificationType.FriendRequest && x.Friend.playerId == friend.playerId);
		if (notificationToReject != null)
		{
			waitingServer = true;
			processing.SetActive(true);
			friendScrollList.Hide();
			MonoBehaviorSingleton<GameServer>.Instance.ProcessNotifications(notificationToReject, PlayerNotificationRequestType.REJECT, MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow(), OnNotificationProcessed);
		}
	}

	private void OnNotificationProcessed(bool res, PlayerNotificationResponseData response)
	{
		waitingServer = false;
		processing.SetActive(false);

		// After a failure the list stays hidden and nothing is refreshed.
		if (res && gameObject.activeInHierarchy)
		{
			RefreshList();
		}
	}
}
