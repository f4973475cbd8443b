/// <summary>
/// Account type of a player: normal or developer.
/// </summary>
public enum PlayerType
{
	Normal,
	Developer
}
