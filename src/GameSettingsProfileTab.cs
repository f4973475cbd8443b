/*
 * Fills the profile tab from the current player data: name, level, XP progress, portrait,
 * trophies, arena rank and record, power rating and guild. Arena rank comes from a cached
 * leaderboard position. When that position is not valid yet, the tab shows "..." and queries the
 * server, and the callback fills in the rank. Update rechecks the name so a rename elsewhere shows
 * without reopening the tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettingsProfileTab : GameSettingsTab
{
	public GUI3DText playerNameText;
	public GUI3DText playerLevelText;
	public GUI3DText playerXpText;
	public GUI3DText playerPowerRating;
	public GUI3DProgressBar playerXpProgress;
	public Image playerPortrait;
	public Button changePlayerPortraitButton;

	public GUI3DText guildPowerRating;
	public GUI3DText guildNameText;
	public Button viewGuildButton;
	public GameObject guildContainer;

	public GUI3DText trophiesText;
	public GUI3DText arenaRankText;
	public GUI3DText arenaWinsText;
	public GUI3DText arenaLossesText;

	public Button changeNameButton;
	
	/// <summary>
	/// Static, so every instance of this tab shares it, and only one leaderboard query is in flight
	/// at a time.
	/// </summary>
	private static bool waitingServer;
	private PlayerData player;
	/// <summary>
	/// Name last written to the label; UpdateName rewrites the text only when the squad name
	/// differs from it.
	/// </summary>
	private string lastName = string.Empty;

	protected override void OnInit()
	{
		if(changePlayerPortraitButton != null)
		{
			changePlayerPortraitButton.onClick.AddListener(OnChangePlayerPortraitButton);
		}

		if(viewGuildButton != null)
		{
			viewGuildButton.onClick.AddListener(OnViewGuildButton);
		}

		if(changeNameButton != null)
		{
			changeNameButton.onClick.AddListener(OnChangeNameButton);
		}
	}

	protected override void OnShow()
	{
		ShowPlayer(GameData.Instance.PlayerData);
	}
	
	private void ShowPlayer(PlayerData player)
	{
		this.player = player;
		UpdateName();
		// The level is shown one higher, so a stored 0 displays as 1.
		playerLevelText.SetTags(player.Level + 1);
		playerXpText.SetTags(player.XP, player.NextLevelXP);
		playerXpText.gameObject.SetActive(player.HasNextLevel);
		if(player.HasNextLevel)
		{
			// Percentage toward the next level; for example, 250 of 1000 XP gives 25. At the last
			// level the bar is shown full instead.
			playerXpProgress.progress = player.XP * 100 / player.NextLevelXP;
		}
		else
		{
			playerXpProgress.progress = 100;
		}
		playerPortrait.sprite = PlayerPortraitFactory.Instance.GetIcon(player.SquadData.PortraitId);

		trophiesText.SetTags(player.HonorPoints);
		if(GameData.Instance.PvpLeaderboardMyPosition.IsValid)
		{
			// A negative position means unranked and shows "-". Otherwise the position is shown
			// one-based, so 0 displays as 1.
			if(GameData.Instance.PvpLeaderboardMyPosition.Value >= 0)
			{
				arenaRankText.SetTags(GameData.Instance.PvpLeaderboardMyPosition.Value + 1);
			}
			else
			{
				arenaRankText.SetTags("-");
			}
		}
		else
		{
			arenaRankText.SetTags("...");
			if(!waitingServer)
			{
				waitingServer = true;
				GameServer.Instance.QueryMyPvpLeaderboardPosition(OnQueryMyPvpLeaderboardPositionComplete);
			}
		}
		arenaWinsText.SetTags(player.Stats.MultiplayerMatchesWon);
		arenaLossesText.SetTags(player.Stats.MultiplayerMatchesLost);

		playerPowerRating.SetTags(player.GetPowerRating());

		if(player.GuildData != null)
		{
			guildContainer.SetActive(true);
			guildNameText.SetTags(player.GuildData.Name);
			guildPowerRating.SetTags(player.GuildData.TotalPowerRating);
		}
		else
		{
			guildContainer.SetActive(false);
		}
	}

	private void UpdateName()
	{
		if(player.SquadData.Name != lastName)
		{
			playerNameText.SetTags(player.SquadData.Name);
			lastName = player.SquadData.Name;
		}
	}

	public void Update()
	{
		UpdateName();
	}

	private void OnQueryMyPvpLeaderboardPositionComplete(bool res, int position)
	{
		// Cleared before the destroyed check, so a later show can query again even if this tab is
		// gone.
		waitingServer = false;
		if(!this)
		{
			return;
		}
		if(res)
		{
			if(position >= 0)
			{
				arenaRankText.SetTags(position + 1);
			}
			else
			{
				arenaRankText.SetTags("-");
			}
		}
	}

	private void OnViewGuildButton()
	{
		// Closes the settings screen before moving to the guild screen.
		tabData.Close(PopupResult.No, true);
		GUI3DManager.Instance.ExecuteTransition("goguild");
	}

	private void OnChangeNameButton()
	{
		GUI3DPopupManager.Instance.ShowPopup(ChangeNamePopup.GUI_NAME);
	}

	private void OnChangePlayerPortraitButton()
	{
		GUI3DPopupManager.Instance.ShowPopup("ChangePortraitPopup", OnChangePortraitPopupClosed);
	}
	
	private void OnChangePortraitPopupClosed(GUI3DPopup popup, PopupResult result)
	{
		if(result == PopupResult.Yes)
		{
			playerPortrait.sprite = PlayerPortraitFactory.Instance.GetIcon(player.SquadData.PortraitId);
		}
	}
}
