/// <summary>
/// The communications screen (its main container is the screen object "CommunicationsScreen"),
/// shown over the current screen.
/// </summary>
public class CommunicationsScreen : GUI3DScreen
{
	private const string GUI_NAME = "CommunicationsScreen";

	public static bool IsMainContainerVisible()
	{
		return MonoBehaviorSingleton<GUI3DManager>.Instance.IsActive(GUI_NAME);
	}

	/// <summary>
	/// True while the screen's GUI3DTransition, if it has one, runs.
	/// </summary>
	public static bool IsMainContainerTransitioning()
	{
		GUI3DScreen screen = MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.FindScreen(GUI_NAME);
		GUI3DTransition transition = screen ? screen.GetComponent<GUI3DTransition>() : null;
		return transition && transition.IsTransitioning();
	}
}
