using System;

/// <summary>
/// The background shown behind the prize screens, over the current screen.
/// </summary>
public class RewardScreen : GUI3DScreen
{
	private const string GUI_NAME = "RewardScreen";

	/// <summary>
	/// onShown runs once the screen is up. animated is accepted for the caller: the screen has no
	/// intro, so it is up at once.
	/// </summary>
	public static void Show(Action onShown, bool animated)
	{
		MonoBehaviorSingleton<GUI3DManager>.Instance.ActivateGUI(GUI_NAME, null);
		onShown();
	}

	public static void Hide()
	{
		GUI3DScreen screen = MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.FindScreen(GUI_NAME);
		if (screen)
		{
			screen.gameObject.SetActive(false);
		}
	}
}
