using System;

/// <summary>
/// Runs one tutorial step at a time. IsActive holds from ExecuteTutorial until FinishTutorial, which
/// the step's own screens call when the player has done what it asks.
/// </summary>
public class TutorialManager : MonoBehaviorSingleton<TutorialManager>
{
	private Action onStepFinished;

	public TutorialStepEntry CurrentStep { get; private set; }

	public bool IsActive
	{
		get { return CurrentStep != null; }
	}

	public void ExecuteTutorial(TutorialStepEntry step, Action onFinished)
	{
		CurrentStep = step;
		onStepFinished = onFinished;
	}

	public void FinishTutorial()
	{
		Action callback = onStepFinished;
		CurrentStep = null;
		onStepFinished = null;
		if (callback != null)
		{
			callback();
		}
	}
}
