/*
 * Scroll list of request rows that carries a reject callback beside the base accept callback and
 * hands both to every row it takes from the pool.
 */
using System.Collections.Generic;
using System;

public class FriendRequestScrollList : GUI3DScrollListData<FriendRequestButton, FriendData>
{
	private Action<FriendData> onRejectClicked;

	public void Init(List<FriendData> dataItems, Action<FriendData> onAcceptClicked, Action<FriendData> onRejectClicked)
	{
		this.onRejectClicked = onRejectClicked;
		Init(dataItems, onAcceptClicked);
	}

	protected override void InitItemFromPool(int n, FriendRequestButton item)
	{
		item.Init(dataItems[n], onClicked, onRejectClicked);
	}
}
