/// <summary>
/// The game's flow: the current state and, inside the main menus, the current sub state.
/// </summary>
public class GameLogic : MonoBehaviorSingleton<GameLogic>
{
	public GameState State { get; private set; }

	public MainSubState MainSubState { get; private set; }

	public void SwitchToState(GameState state, MainSubState subState)
	{
		State = state;
		MainSubState = subState;
	}
}
