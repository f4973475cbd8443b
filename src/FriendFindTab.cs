/*
 * Runs the player search and friend requests. A click trims the typed name, hides the list, shows
 * the processing indicator and calls GameServer; the callback restores the controls and fills the
 * list. waitingServer blocks a second call while one is pending. findFriendsResult keeps the last
 * search, so reopening the tab shows it without a new query.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class FriendFindTab : FriendTab
{
	public InputField friendNameText;
	public Button findButton;
	public FriendScrollList friendScrollList;
	public GameObject processing;

	private bool waitingServer;
	private SessionVariable<List<FriendData>> findFriendsResult;

	public override void Awake()
	{
		base.Awake();

		findButton.onClick.AddListener(OnFindButtonClick);

		processing.SetActive(false);
	}

	protected override void OnShow()
	{
		// With no stored result, the field is cleared and a search runs at once with an empty
		// name.
		if (!findFriendsResult.IsValid || findFriendsResult.Value == null)
		{
			friendNameText.text = String.Empty;
			friendScrollList.Hide();
			OnFindButtonClick();
		}
		else
		{
			friendScrollList.Init(findFriendsResult, OnFriendClick);
		}
	}

	private void OnFindButtonClick()
	{
		if (waitingServer)
		{
			return;
		}

		var playerName = friendNameText.text.Trim();

		waitingServer = true;
		findButton.interactable = false;
		friendScrollList.Hide();
		processing.SetActive(true);
		
		MonoBehaviorSingleton<GameServer>.Instance.FindFriends(playerName, OnFindFriendsResult);
	}

	private void OnFindFriendsResult(bool res, List<FriendData> friends)
	{
		waitingServer = false;
		findButton.interactable = true;
		processing.SetActive(false);

		// On failure the list stays hidden and the previous result is kept.
		if (res)
		{
			findFriendsResult = friends;
			// The result is stored even if the tab was hidden meanwhile, so the next OnShow
			// displays it.
			if (gameObject.activeInHierarchy)
			{
				friendScrollList.Init(findFriendsResult, OnFriendClick);
			}
		}
	}

	private void OnFriendClick(FriendData friend)
	{
		if (waitingServer)
		{
			return;
		}

		// Players who can't be requested are ignored, and the list and state stay unchanged.
		if (GameData.Instance.PlayerData.FriendListData.CanRequestFriend(friend.playerId))
		{
			waitingServer = true;
			findButton.interactable = false;
			friendScrollList.Hide();
			processing.SetActive(true);
			MonoBehaviorSingleton<GameServer>.Instance.RequestFriend(friend.playerId, MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow(), OnRequestFriendResult);
		}
	}

	private void OnRequestFriendResult(bool res, FriendRequestData request)
	{
		waitingServer = false;
		findButton.interactable = true;
		processing.SetActive(false);

		if (res)
		{
			if (request != null && findFriendsResult.IsValid)
			{
				// The requested player is dropped from the stored search, so the row doesn't come
				// back on redisplay.
				findFriendsResult.Value.RemoveAll(x => x.playerId == request.playerId);
			}
		}
		// The list hidden for the call is shown again, also when the request failed.
		if (gameObject.activeInHierarchy)
		{
			friendScrollList.Init(findFriendsResult, OnFriendClick);	
		}
	}
}
