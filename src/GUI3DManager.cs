using System;
using UnityEngine;

/// <summary>
/// Entry to the screens: transitions (read from Resources/GUI3D/Transitions.txt) and screens
/// opened over the current one.
/// </summary>
public class GUI3DManager : MonoBehaviorSingleton<GUI3DManager>
{
	public GUI3DTransitionManager TransitionManager { get; private set; }

	protected override void Initialize()
	{
		TransitionManager = new GUI3DTransitionManager(Resources.Load<TextAsset>("GUI3D/Transitions").text);
	}

	public void ExecuteTransition(string name, GUI3DScreenParameters parameters = null, bool immediate = false, Action onFinished = null)
	{
		TransitionManager.ExecuteTransition(name, parameters, immediate, onFinished);
	}

	public bool IsActive(string screenName)
	{
		GUI3DScreen screen = TransitionManager.FindScreen(screenName);
		return screen && screen.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Opens the screen of that name over the current one, leaving the state as it is.
	/// </summary>
	public void ActivateGUI(string screenName, GUI3DScreenParameters parameters)
	{
		GUI3DScreen screen = TransitionManager.FindScreen(screenName);
		if (screen)
		{
			screen.Open(parameters);
		}
	}
}
