/*
 * Settings are loaded and the GameServer instance is fetched before the first frame runs. Each
 * screen has its prefabs switched off before its object is activated, and the Team screen also
 * gets a Pool for its offer button. Print reads only the shared singletons (GUI3DManager,
 * GUI3DLocalization, GameSettings, GameData), so its two reports show how the click changed that
 * shared state.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: lays out the manager objects and two screens as the scene would, runs frames through the
/// engine stand-in, clicks the Team screen's friends button and prints what changed.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameSettings.Instance.LoadSettings();
		GameServer server = GameServer.Instance;
		FrameDriver.RunFrame();

		TeamScreen team = SceneBuilder.Build<TeamScreen>(TeamScreen.GUI_NAME);
		team.heroList.heroViewPrefab.gameObject.SetActive(false);
		team.offerButtonPrefab.gameObject.SetActive(false);
		// The Pool object takes the prefab's own name and gets the inactive offer button as its
		// prefab.
		new GameObject(team.offerButtonPrefab.name).AddComponent<Pool>().prefab = team.offerButtonPrefab.gameObject;
		team.gameObject.SetActive(true);

		FriendScreen friends = SceneBuilder.Build<FriendScreen>(FriendScreen.GUI_ID);
		FriendListTab listTab = SceneBuilder.Build<FriendListTab>("FriendList", friends.transform);
		// The list tab is toggled on and is the Friend screen's only tab, so its scroll list is
		// the one the last line reads.
		listTab.toggle.isOn = true;
		friends.tabs = new FriendTab[] { listTab };
		friends.gameObject.SetActive(true);

		GUI3DManager.Instance.ExecuteTransition("GoTeam");
		Run(5);
		Print("before the click");

		team.friendsButton.onClick.Invoke();
		Run(5);
		Print("after clicking the friends button");
		// Each FriendButton row under the list tab's scroll list adds the name its label shows.
		Console.WriteLine("Friends shown: " + string.Join(", ", listTab.friendScrollList.GetComponentsInChildren<FriendButton>()
			.Select(row => row.friendName.text)));
	}

	private static void Run(int frames)
	{
		for (int n = 0; n < frames; n++)
		{
			FrameDriver.RunFrame();
		}
	}

	private static void Print(string when)
	{
		PlayerData player = GameData.Instance.PlayerData;
		Console.WriteLine("[" + when + "] screen: " + GUI3DManager.Instance.TransitionManager.CurrentState
			+ ", language: " + GUI3DLocalization.Instance.GetCurrentLanguage()
			+ ", hero sort: " + GameSettings.Instance.heroesSortingType
			+ ", player: " + player.SquadData.Name
			+ ", friends: " + string.Join(", ", player.FriendListData.Friends.Select(f => f.name)));
	}
}
