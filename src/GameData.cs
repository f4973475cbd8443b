using System.Collections.Generic;

/// <summary>
/// The player's state as the server last sent it. The server fills Instance when it starts and
/// changes it as each request asks.
/// </summary>
public class GameData
{
	public static GameData Instance = new GameData();

	public PlayerData PlayerData;
	public AccountLoginResponseData AccountLoginResponseData;
	public List<PlayerNotificationData> ActivePlayerNotifications;
	public List<PackOfferData> ActivePackOffersData;
	public List<EventData> ActiveEvents = new List<EventData>();
	public ActiveLimitedTimeSaleData[] ActiveLimitedTimeSales;
	/// <summary>
	/// Today's daily reward while it waits to be shown, else null.
	/// </summary>
	public List<ServerPrizeData> DailyRewards;
	/// <summary>
	/// Invalid until the server is asked; a negative value means unranked.
	/// </summary>
	public SessionVariable<int> PvpLeaderboardMyPosition;
	public string CountryCode;
	public string GameServerURL;

	/// <summary>
	/// The vault's prizes (empty when no vault is active) and the price of a roll that is not free.
	/// </summary>
	public List<VaultPrizeData> VaultPrizes;
	public PriceData VaultRollCost;

	public string GetGameServerURL()
	{
		return GameServerURL;
	}
}
