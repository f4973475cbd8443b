/*
 * Wires the back button so that the OnBack hook runs before the GUI3DManager singleton performs
 * the Back transition.
 */
using UnityEngine;

using UnityEngine.UI;

public class GUI3DScreenWithBackButton : GUI3DScreen
{
	public Button backButton;

	protected override void OnAwake()
	{
		backButton.onClick.AddListener(BackButtonClick);
	}

	private void BackButtonClick()
	{
		OnBack();
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("Back");
	}

	public virtual void OnBack()
	{
	}
}
