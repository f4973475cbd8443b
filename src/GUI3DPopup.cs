using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup in the scene, named by its GameObject's name. GUI3DPopupManager.ShowPopup opens a fresh
/// copy of it each time: OnAwake runs when the copy wakes, then OnPopupInit. Its OK, Yes and No buttons
/// (each optional) close it with that result; messageText and titleText show the texts it was
/// opened with.
/// </summary>
public class GUI3DPopup : MonoBehaviour
{
	public delegate void OnPopupCloseHandler(GUI3DPopup popup, PopupResult result);

	public Button OkButton;
	public Button YesButton;
	public Button NoButton;
	public GUI3DText messageText;
	public GUI3DText titleText;

	private OnPopupCloseHandler onClose;

	private void Awake()
	{
		if (OkButton)
		{
			OkButton.onClick.AddListener(() => Close(PopupResult.Ok));
		}
		if (YesButton)
		{
			YesButton.onClick.AddListener(() => Close(PopupResult.Yes));
		}
		if (NoButton)
		{
			NoButton.onClick.AddListener(() => Close(PopupResult.No));
		}
		OnAwake();
	}

	public void Open(string text, string title, OnPopupCloseHandler onClose, GUI3DPopupParameters parameters)
	{
		this.onClose = onClose;
		if (text != null)
		{
			messageText.SetTags(text);
		}
		if (title != null)
		{
			titleText.SetTags(title);
		}
		gameObject.SetActive(true);
		OnPopupInit(parameters);
	}

	/// <summary>
	/// Hides and destroys the popup, then calls the handler it was opened with. close is accepted
	/// for the callers: without outro animations every close is immediate.
	/// </summary>
	public void Close(PopupResult result, bool close = true)
	{
		gameObject.SetActive(false);
		Destroy(gameObject);
		OnPopupCloseHandler handler = onClose;
		onClose = null;
		if (handler != null)
		{
			handler(this, result);
		}
	}

	protected virtual void OnAwake()
	{
	}

	protected virtual void OnPopupInit(GUI3DPopupParameters parameters)
	{
	}
}
