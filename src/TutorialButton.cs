using UnityEngine.UI;

/// <summary>
/// Button the tutorial can point at. Subclasses extend the pointer handlers and the per-frame
/// update.
/// </summary>
public class TutorialButton : Button
{
	public virtual void Update()
	{
	}

	public static void SetButtonInteractable(Button button, bool interactable)
	{
		button.interactable = interactable;
	}
}
