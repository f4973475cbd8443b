using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the popups present in the scene by name: the scene's popup stays hidden as a template and
/// each opening shows a fresh copy of it, destroyed when it closes. Open popups stack; CurrentPopup
/// is the last one opened that is still shown.
/// </summary>
public class GUI3DPopupManager : MonoBehaviorSingleton<GUI3DPopupManager>
{
	private List<GUI3DPopup> openPopups = new List<GUI3DPopup>();

	public GUI3DPopup CurrentPopup
	{
		get
		{
			openPopups.RemoveAll(popup => !popup);
			return openPopups.FindLast(popup => popup.gameObject.activeInHierarchy);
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
	/// Opens a copy of the scene's popup, under its name, showing text and title (when given). icon:
	/// no popup here shows one (the game passes none). Returns null, with a warning, when the scene has
	/// no such popup.
	/// </summary>
	public GUI3DPopup ShowPopup(string name, string text, string title, Sprite icon, GUI3DPopup.OnPopupCloseHandler onClose, GUI3DPopupParameters parameters)
	{
		GUI3DPopup template = FindTemplate(name);
		if (!template)
		{
			Debug.LogWarning("No popup named " + name);
			return null;
		}
		GUI3DPopup popup = Object.Instantiate(template, template.transform.parent);
		popup.gameObject.name = name;
		openPopups.Add(popup);
		popup.Open(text, title, onClose, parameters);
		return popup;
	}

	/// <summary>
	/// The last opened popup with this name that is still shown, else the scene's hidden one, else null.
	/// </summary>
	public GUI3DPopup FindPopup(string name)
	{
		GUI3DPopup open = openPopups.FindLast(popup => popup && popup.gameObject.activeInHierarchy && popup.gameObject.name == name);
		return open ? open : FindTemplate(name);
	}

	private GUI3DPopup FindTemplate(string name)
	{
		foreach (GUI3DPopup popup in Object.FindObjectsOfType<GUI3DPopup>(true))
		{
			if (popup.gameObject.name == name && !openPopups.Contains(popup))
			{
				return popup;
			}
		}
		return null;
	}
}
