using System.Collections.Generic;

public class PlayerData
{
	public string PlayerId;
	public PlayerType PlayerType;
	/// <summary>
	/// Zero-based. NextLevelXP is the XP the next level needs, 0 at the top level.
	/// </summary>
	public int Level;
	public int XP;
	public int NextLevelXP;
	public int HonorPoints;
	public int CreationTime;
	public int NumberOfSessions;
	public int TotalIapAmountDollarsBase100;
	public int firstTutorialFinishedTime;
	public int DailyMissionsStartTime;

	public SquadData SquadData;
	public InventoryData Inventory;
	public FriendListData FriendListData;
	public EventProgressData EventProgressData;
	/// <summary>
	/// Null while the player is in no guild.
	/// </summary>
	public GuildData GuildData;
	public PlayerStatsData Stats;
	public ActiveBoostsData ActiveBoosts;
	public List<PlayerMissionData> Missions;

	public EnergyData SinglePlayerEnergy;
	public EnergyData MultiplayerEnergy;

	public List<PlayerFeature> UnlockedFeatures;
	public List<string> FinishedTutorials;
	public List<string> PlayedStageIds = new List<string>();
	/// <summary>
	/// Empty when no tutorial is running.
	/// </summary>
	public string ActiveTutorialId;
	public int ActiveTutorialStep;

	public bool IsFirstTimeOfferAvailable;
	public bool IsSecondTimeOfferAvailable;
	public bool VaultFreeRollAvailable;

	public bool HasNextLevel
	{
		get { return NextLevelXP > 0; }
	}

	public bool IsInTutorial
	{
		get { return !string.IsNullOrEmpty(ActiveTutorialId); }
	}

	public bool IsStartTutorialFirstStepActive
	{
		get { return ActiveTutorialId == TutorialStepMasterList.TUTORIAL_START && ActiveTutorialStep == 0; }
	}

	public bool IsMultiplayerEnabled
	{
		get { return IsFeatureUnlocked(PlayerFeature.Pvp); }
	}

	public bool IsTutorialFinished(string tutorialId)
	{
		return FinishedTutorials.Contains(tutorialId);
	}

	public bool IsFeatureUnlocked(PlayerFeature feature)
	{
		return UnlockedFeatures.Contains(feature);
	}

	/// <summary>
	/// True when the player has the gold and the gems of the price.
	/// </summary>
	public bool ValidatePrice(PriceData price)
	{
		return Inventory.HasResources(InventoryData.GOLD, price.Gold) && Inventory.HasResources(InventoryData.GEMS, price.Gems);
	}

	/// <summary>
	/// The squad's power: the sum of its heroes' power ratings.
	/// </summary>
	public int GetPowerRating()
	{
		int power = 0;
		foreach (HeroData hero in SquadData.Heroes)
		{
			power += hero.PowerRating;
		}
		return power;
	}

	public int GetSinglePlayerEnergy(int serverTime)
	{
		return SinglePlayerEnergy.GetAmount(serverTime);
	}

	public int GetMultiplayerEnergy(int serverTime)
	{
		return MultiplayerEnergy.GetAmount(serverTime);
	}

	public int GetMaxEnergy()
	{
		return SinglePlayerEnergy.Max;
	}

	public int GetMaxMultiplayerEnergy()
	{
		return MultiplayerEnergy.Max;
	}

	public int GetSecondsToFillSinglePlayerEnergy(int serverTime)
	{
		return SinglePlayerEnergy.GetSecondsToFill(serverTime);
	}

	public int GetSecondsToFillMultiplayerEnergy(int serverTime)
	{
		return MultiplayerEnergy.GetSecondsToFill(serverTime);
	}

	public int GetSecondsToFillAllEnergies(int serverTime)
	{
		return System.Math.Max(GetSecondsToFillSinglePlayerEnergy(serverTime), GetSecondsToFillMultiplayerEnergy(serverTime));
	}
}
