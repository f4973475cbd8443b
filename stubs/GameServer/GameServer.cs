// Stand-in for the game's server: a local object that keeps the server's world (this player, other players,
// gift codes) read from GameServerData.json beside it, applies each request to it and answers one frame later.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public class GameServer : MonoBehaviorSingleton<GameServer>
{
	/// <summary>
	/// The data file: GameData is what this player is sent; the rest stays on the server.
	/// </summary>
	public class WorldData
	{
		public GameData GameData;
		/// <summary>
		/// Players who are not friends yet, found by name.
		/// </summary>
		public List<FriendData> Players;
		public List<GiftCode> GiftCodes;
		/// <summary>
		/// Zero-based; negative when unranked.
		/// </summary>
		public int PvpLeaderboardPosition;
		/// <summary>
		/// Whether the platform account the player links already belongs to another player.
		/// </summary>
		public bool ExistingAccount;
	}

	/// <summary>
	/// Claimed: this player claimed it. Used: it was used up by other players.
	/// </summary>
	public class GiftCode
	{
		public string Code;
		public bool Claimed;
		public bool Used;
		public List<ServerPrizeData> Prizes;
	}

	private const string CHANGE_NAME_TOKEN = "changeNameToken";
	private const int FRIEND_REQUEST_SECONDS = 7 * 86400;
	private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

	public WorldData World;

	public bool Error { get; private set; }

	private PlayerData Player
	{
		get { return GameData.Instance.PlayerData; }
	}

	/// <summary>
	/// Loads the world and sends this player's data: energies count from now and the daily missions
	/// from today's midnight (UTC).
	/// </summary>
	protected override void Initialize()
	{
		string path = Path.Combine(AppContext.BaseDirectory, "stubs", "GameServer", "GameServerData.json");
		World = JsonSerializer.Deserialize<WorldData>(File.ReadAllText(path), jsonOptions);
		GameData.Instance = World.GameData;
		int now = GetServerTimeNow();
		Player.SinglePlayerEnergy.Time = now;
		Player.MultiplayerEnergy.Time = now;
		Player.DailyMissionsStartTime = now - now % 86400;
	}

	public int GetServerTimeNow()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	public DateTime GetLocalTimeFromServerTime(int serverTime)
	{
		return DateUtil.ConvertToDateTime(serverTime);
	}

	public void SetError(string message, GameServerErrorType errorType)
	{
		Error = true;
		Debug.LogError(errorType + ": " + message);
	}

	public void FindFriends(string playerName, Action<bool, List<FriendData>> onComplete)
	{
		Answer(() => onComplete(true, World.Players.FindAll(x => x.name.IndexOf(playerName, StringComparison.OrdinalIgnoreCase) >= 0)));
	}

	public void RequestFriend(string playerId, int serverTime, Action<bool, FriendRequestData> onComplete)
	{
		Answer(() =>
		{
			FriendData other = World.Players.Find(x => x.playerId == playerId);
			if (other == null || !Player.FriendListData.CanRequestFriend(playerId))
			{
				onComplete(false, null);
				return;
			}
			FriendRequestData request = new FriendRequestData { playerId = playerId, playerName = other.name, ExpirationTime = serverTime + FRIEND_REQUEST_SECONDS };
			Player.FriendListData.Requests.Add(request);
			onComplete(true, request);
		});
	}

	public void ProcessNotifications(PlayerNotificationData notification, PlayerNotificationRequestType mode, int serverTime, Action<bool, PlayerNotificationResponseData> onComplete)
	{
		Answer(() =>
		{
			PlayerNotificationResponseData response = ProcessNotification(notification.Id, mode, serverTime);
			onComplete(response != null, response);
		});
	}

	public void ProcessNotifications(List<PlayerNotificationRequestData> requests, int serverTime, Action<bool, List<PlayerNotificationResponseData>> onComplete)
	{
		Answer(() =>
		{
			List<PlayerNotificationResponseData> responses = requests.ConvertAll(x => ProcessNotification(x.NotificationId, x.ProcessMode, serverTime));
			onComplete(!responses.Contains(null), responses);
		});
	}

	/// <summary>
	/// Removes the notification; accepting a friend request adds the friend, accepting a reward grants
	/// its prizes. Null when the notification is gone or expired.
	/// </summary>
	private PlayerNotificationResponseData ProcessNotification(string notificationId, PlayerNotificationRequestType mode, int serverTime)
	{
		PlayerNotificationData notification = GameData.Instance.ActivePlayerNotifications.Find(x => x.Id == notificationId);
		if (notification == null || notification.IsExpired(serverTime))
		{
			return null;
		}
		GameData.Instance.ActivePlayerNotifications.Remove(notification);
		List<PrizeResult> prizes = new List<PrizeResult>();
		if (mode == PlayerNotificationRequestType.ACCEPT)
		{
			if (notification.NotificationType == PlayerNotificationType.FriendRequest)
			{
				Player.FriendListData.Friends.Add(notification.Friend);
			}
			foreach (ServerPrizeData prize in notification.Prizes ?? new List<ServerPrizeData>())
			{
				Grant(prize);
				prizes.Add(new PrizeResult { ServerPrize = prize });
			}
		}
		return new PlayerNotificationResponseData { prizesData = prizes.ToArray() };
	}

	public void ClaimGiftCode(string code, int serverTime, Action<bool, ClaimGiftCodeResponse> onComplete)
	{
		Answer(() =>
		{
			ClaimGiftCodeResponse response = new ClaimGiftCodeResponse { status = ClaimGiftCodeResponseStatus.NotFound, prizes = new PrizeData[0] };
			GiftCode giftCode = World.GiftCodes.Find(x => x.Code == code);
			if (giftCode != null && giftCode.Claimed)
			{
				response.status = ClaimGiftCodeResponseStatus.AlreadyClaimed;
			}
			else if (giftCode != null && giftCode.Used)
			{
				response.status = ClaimGiftCodeResponseStatus.Used;
			}
			else if (giftCode != null)
			{
				giftCode.Claimed = true;
				response.status = ClaimGiftCodeResponseStatus.Ok;
				response.prizes = giftCode.Prizes.ConvertAll(Grant).ToArray();
			}
			onComplete(true, response);
		});
	}

	/// <summary>
	/// Spends the gems of the rename price, or one name-change token.
	/// </summary>
	public void ChangeSquadName(string squadName, bool useGems, Action<bool> onComplete)
	{
		Answer(() =>
		{
			PriceData price = useGems ? new PriceData(0, GameConstants.changeNameGemsCost) : null;
			bool ok = !string.IsNullOrEmpty(squadName) && (useGems ? Player.ValidatePrice(price) : Player.Inventory.HasResources(CHANGE_NAME_TOKEN, 1));
			if (ok)
			{
				if (useGems)
				{
					Spend(price);
				}
				else
				{
					Player.Inventory.AddResources(CHANGE_NAME_TOKEN, -1);
				}
				Player.SquadData.Name = squadName;
			}
			if (onComplete != null)
			{
				onComplete(ok);
			}
		});
	}

	/// <summary>
	/// The portrait is the player's own pick, so it changes at once (the settings profile redraws it as
	/// the picker closes); the answer comes on the next frame.
	/// </summary>
	public void ChangeSquadPortrait(string portraitId, Action<bool> onComplete)
	{
		Player.SquadData.PortraitId = portraitId;
		Answer(() =>
		{
			if (onComplete != null)
			{
				onComplete(true);
			}
		});
	}

	public void QueryMyPvpLeaderboardPosition(Action<bool, int> onComplete)
	{
		Answer(() =>
		{
			GameData.Instance.PvpLeaderboardMyPosition = World.PvpLeaderboardPosition;
			onComplete(true, World.PvpLeaderboardPosition);
		});
	}

	/// <summary>
	/// Refuses (false, null) when the device is signed in to no platform account, as there is nothing to link.
	/// </summary>
	public void ValidateSyncAccount(Action<bool, ValidateSyncAccountResponseData> onComplete)
	{
		bool signedIn = !string.IsNullOrEmpty(PlatformLoginData.Instance.GetAccountAliasId());
		Answer(() => onComplete(signedIn, signedIn ? new ValidateSyncAccountResponseData { status = ValidateSyncAccountResponseData.Status.OK, existingAccount = World.ExistingAccount } : null));
	}

	/// <summary>
	/// Links the account to the platform; a non-empty name also becomes the squad's name.
	/// </summary>
	public void SyncAccount(string platformUserName, Action<bool, bool> onComplete)
	{
		Answer(() =>
		{
			if (!string.IsNullOrEmpty(platformUserName))
			{
				Player.SquadData.Name = platformUserName;
			}
			GameData.Instance.AccountLoginResponseData.synchronizedInCurrentPlatform = true;
			onComplete(true, true);
		});
	}

	public void StartMission(MissionEntry mission, int serverTime, Action<bool> onComplete)
	{
		Answer(() =>
		{
			if (!Player.Missions.Exists(x => x.MissionId == mission.Id))
			{
				Player.Missions.Add(new PlayerMissionData { MissionId = mission.Id });
			}
			if (onComplete != null)
			{
				onComplete(true);
			}
		});
	}

	/// <summary>
	/// Fails unless the mission is in progress and its goal reached.
	/// </summary>
	public void ClaimMission(MissionEntry mission, int serverTime, Action<bool, PrizeResult[]> onComplete)
	{
		Answer(() =>
		{
			PlayerMissionData playerMission = Player.Missions.Find(x => x.MissionId == mission.Id);
			if (playerMission == null || playerMission.Claimed || playerMission.Progress < mission.Goal)
			{
				onComplete(false, null);
				return;
			}
			playerMission.Claimed = true;
			ServerPrizeData prize = new ServerPrizeData { PrizeType = mission.PrizeType, PrizeId = mission.PrizeId, PrizeAmount = mission.PrizeAmount };
			Grant(prize);
			onComplete(true, new PrizeResult[] { new PrizeResult { ServerPrize = prize } });
		});
	}

	/// <summary>
	/// Draws one of the vault's prizes, each as likely, and grants it; the roll uses the free roll when
	/// there is one, else spends the roll price, and only when the prize is granted.
	/// </summary>
	public void RollVault(Action<bool, VaultPrizeResult> onComplete)
	{
		Answer(() =>
		{
			List<VaultPrizeData> prizes = GameData.Instance.VaultPrizes;
			bool free = Player.VaultFreeRollAvailable;
			PrizeData won = null;
			if (prizes != null && prizes.Count > 0 && (free || Player.ValidatePrice(GameData.Instance.VaultRollCost)))
			{
				won = Grant(prizes[UnityEngine.Random.Range(0, prizes.Count)].ServerPrize);
			}
			if (won == null)
			{
				onComplete(false, null);
				return;
			}
			if (free)
			{
				Player.VaultFreeRollAvailable = false;
			}
			else
			{
				Spend(GameData.Instance.VaultRollCost);
			}
			onComplete(true, new VaultPrizeResult { Prize = won });
		});
	}

	/// <summary>
	/// Gives the player the prize and answers what was given. Gold, gems, XP and honor points (the pvp
	/// currency) add up; resources, scrolls and lucky stones are counted in the inventory by PrizeId; a
	/// boost of type PrizeId lasts PrizeAmount seconds; energy adds to what has refilled, a refill tops it
	/// up to its maximum; a hero prize adds PrizeAmount new heroes of its hero prize entry's avatar to the
	/// squad; a rune prize answers PrizeAmount runes. A hero prize with no hero prize entry grants nothing:
	/// null.
	/// </summary>
	private PrizeData Grant(ServerPrizeData prize)
	{
		PrizeData result = new PrizeData { PrizeType = Enum.Parse<PrizeType>(prize.PrizeType.ToString()), PrizeId = prize.PrizeId, Amount = prize.PrizeAmount };
		switch (prize.PrizeType)
		{
		case ServerPrizeType.Gold:
			Player.Inventory.AddResources(InventoryData.GOLD, prize.PrizeAmount);
			break;
		case ServerPrizeType.Gems:
			Player.Inventory.AddResources(InventoryData.GEMS, prize.PrizeAmount);
			break;
		case ServerPrizeType.XP:
			Player.XP += prize.PrizeAmount;
			break;
		case ServerPrizeType.PvpCurrency:
			Player.HonorPoints += prize.PrizeAmount;
			break;
		case ServerPrizeType.Boost:
			Player.ActiveBoosts.Boosts.Add(new ActiveBoostData { BoostType = prize.PrizeId, ExpirationTime = GetServerTimeNow() + prize.PrizeAmount });
			break;
		case ServerPrizeType.Energy:
			AddEnergy(Player.SinglePlayerEnergy, prize.PrizeAmount);
			break;
		case ServerPrizeType.MultiplayerEnergy:
			AddEnergy(Player.MultiplayerEnergy, prize.PrizeAmount);
			break;
		case ServerPrizeType.RefillEnergy:
			AddEnergy(Player.SinglePlayerEnergy, Math.Max(0, Player.GetMaxEnergy() - Player.GetSinglePlayerEnergy(GetServerTimeNow())));
			break;
		case ServerPrizeType.RefillMultiplayerEnergy:
			AddEnergy(Player.MultiplayerEnergy, Math.Max(0, Player.GetMaxMultiplayerEnergy() - Player.GetMultiplayerEnergy(GetServerTimeNow())));
			break;
		case ServerPrizeType.Hero:
			ServerHeroPrizeEntry heroPrizeEntry = prize.GetServerHeroPrizeEntry();
			if (heroPrizeEntry == null)
			{
				Debug.LogWarning("No hero prize entry " + prize.PrizeId);
				return null;
			}
			result.HeroPrizes = new HeroPrizeData[prize.PrizeAmount];
			for (int i = 0; i < prize.PrizeAmount; i++)
			{
				HeroData hero = new HeroData(Player.SquadData.Heroes.Aggregate(0, (id, x) => Math.Max(id, x.Id)) + 1);
				hero.SetAvatarId(heroPrizeEntry.AvatarId);
				Player.SquadData.Heroes.Add(hero);
				result.HeroPrizes[i] = new HeroPrizeData { AvatarId = hero.AvatarId };
			}
			break;
		case ServerPrizeType.Rune:
			result.RunePrizes = Enumerable.Range(0, prize.PrizeAmount).Select(x => new RuneData()).ToArray();
			break;
		default:
			Player.Inventory.AddResources(prize.PrizeId, prize.PrizeAmount);
			break;
		}
		return result;
	}

	/// <summary>
	/// Adds to what the energy holds now and counts its refill from now.
	/// </summary>
	private void AddEnergy(EnergyData energy, int amount)
	{
		int now = GetServerTimeNow();
		energy.Amount = energy.GetAmount(now) + amount;
		energy.Time = now;
	}

	private void Spend(PriceData price)
	{
		Player.Inventory.AddResources(InventoryData.GOLD, -price.Gold);
		Player.Inventory.AddResources(InventoryData.GEMS, -price.Gems);
	}

	/// <summary>
	/// Runs the reply on the next frame, as the answer of a real server would arrive.
	/// </summary>
	private void Answer(Action reply)
	{
		StartCoroutine(AnswerNextFrame(reply));
	}

	private IEnumerator AnswerNextFrame(Action reply)
	{
		yield return null;
		reply();
	}
}
