/*
 * Relays clicks from the Button on the same GameObject to its own onClick event. Subclasses can
 * change that relay by overriding OnButtonClick.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ThreadSafeButton : MonoBehaviour
{
	private Button button;

	[HideInInspector]
	public Button.ButtonClickedEvent onClick = new Button.ButtonClickedEvent();

	private bool clicked = false;

	public Button RealButton
	{
		get { return button; }
	}

	public void Awake()
	{
		// A Button must be on the same GameObject, or the listener cannot be added.
		button = GetComponent<Button>();

		button.onClick.AddListener(OnButtonClick);
	}

	protected virtual void OnButtonClick()
	{
		onClick.Invoke();    
	}
}
