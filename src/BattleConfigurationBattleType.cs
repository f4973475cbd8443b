/// <summary>
/// The three battle kinds: single player, multiplayer and dungeon.
/// </summary>
public enum BattleConfigurationBattleType
{
	SinglePlayer,
	Multiplayer,
	Dungeon
}
