using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the popups present in the scene by name. Open popups stack; CurrentPopup is the last one
/// opened that is still shown.
/// </summary>
public class GUI3DPopupManager : MonoBehaviorSingleton<GUI3DPopupManager>
{
	private List<GUI3DPopup> openPopups = new List<GUI3DPopup>();

	public GUI3DPopup CurrentPopup
	{
		get
		{
			openPopups.RemoveAll(popup => !popup || !popup.gameObject.activeInHierarchy);
			return openPopups.Count > 0 ? openPopups[openPopups.Count - 1] : null;
		}
	}

	public GUI3DPopup ShowPopup(string name, GUI3DPopup.OnPopupCloseHandler onClose = null, GUI3DPopupParameters parameters = null)
	{
		return ShowPopup(name, null, null, null, onClose, parameters);
	}

	public GUI3DPopup ShowPopup(string name, GUI3DPopupParameters parameters)
	{
		return ShowPopup(name, null, parameters);
	}

	/// <summary>
	/// Opens the popup showing text and title (when given). icon: no popup here shows one (the
	/// game passes none). Returns null, with a warning, when the scene has no such popup.
	/// </summary>
	public GUI3DPopup ShowPopup(string name, string text, string title, Sprite icon, GUI3DPopup.OnPopupCloseHandler onClose, GUI3DPopupParameters parameters)
	{
		GUI3DPopup popup = FindPopup(name);
		if (!popup)
		{
			Debug.LogWarning("No popup named " + name);
			return null;
		}
		openPopups.Remove(popup);
		openPopups.Add(popup);
		popup.Open(text, title, onClose, parameters);
		return popup;
	}

	/// <summary>
	/// The popup in the scene (shown or not) whose GameObject has this name, else null.
	/// </summary>
	public GUI3DPopup FindPopup(string name)
	{
		foreach (GUI3DPopup popup in Object.FindObjectsOfType<GUI3DPopup>(true))
		{
			if (popup.gameObject.name == name)
			{
				return popup;
			}
		}
		return null;
	}
}
