/// <summary>
/// Matches played, plus multiplayer wins and losses.
/// </summary>
public class PlayerStatsData
{
	public int MatchesPlayed;
	public int MultiplayerMatchesWon;
	public int MultiplayerMatchesLost;
}
