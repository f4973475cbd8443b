/*
 * Row for one friend request, with accept (the base button) and reject buttons. The reject
 * callback is stored by the three-argument Init and raised with the row's data.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FriendRequestButton : GUI3DScrollListItem<FriendData>
{
	public GUI3DText friendName;
	public Button rejectButton;

	private Action<FriendData> onRejectClicked;

	public override void Awake()
	{
		base.Awake();
		rejectButton.onClick.AddListener(OnRejectButtonClick);
	}

	public void Init(FriendData dataItem, Action<FriendData> onClicked, Action<FriendData> onRejectClicked)
	{
		// The reject callback is stored before the base Init, which receives only the data and the
		// accept callback.
		this.onRejectClicked = onRejectClicked;
		Init(dataItem, onClicked);
	}

	protected override void OnInit()
	{
		friendName.SetTags(dataItem.name);

		// Both buttons are enabled only while this row's friend-request notification is active.
		if (GameData.Instance.ActivePlayerNotifications.Find(x => x.NotificationType == PlayerNotificationType.FriendRequest && x.Friend.playerId == dataItem.playerId) != null)
		{
			rejectButton.interactable = true;
			button.interactable = true;
		}
		else
		{
			rejectButton.interactable = false;
			button.interactable = false;
		}
	}

	private void OnRejectButtonClick()
	{
		// A row set up through the base two-argument Init has no reject callback, so its reject
		// clicks do nothing.
		if (onRejectClicked != null)
		{
			onRejectClicked(dataItem);
		}
	}
}
