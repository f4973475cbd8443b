/// <summary>
/// Top-level game phases, from the splash through battle to post-game.
/// </summary>
public enum GameState
{
	Splash,
	Main,
	LoadingBattle,
	PlayingBattle,
	PlayingBattleEnd,
	PostEndGame
}
