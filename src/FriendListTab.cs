/*
 * Lists the player's friends each time the tab opens; the rows get no click handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendListTab : FriendTab
{
	public FriendScrollList friendScrollList;

	protected override void OnShow()
	{
		friendScrollList.Init(GameData.Instance.PlayerData.FriendListData.Friends, null);
	}
}
