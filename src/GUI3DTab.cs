/*
 * Generic tab base: Init stores the tab's data, and subclasses override the show, hide and init
 * hooks.
 */
using UnityEngine;

using UnityEngine.UI;

public class GUI3DTab<T> : MonoBehaviour where T : class
{
	public Toggle toggle;

	protected T tabData;

	protected bool visible;

	public virtual void Awake()
	{
	}

	public void Show()
	{
		base.gameObject.SetActive(value: true);
		// The visible flag keeps repeated Show or Hide calls from firing OnShow or OnHide again,
		// though SetActive runs every time.
		if (!visible)
		{
			visible = true;
			OnShow();
		}
	}

	public void Hide()
	{
		if (visible)
		{
			OnHide();
			visible = false;
		}
		base.gameObject.SetActive(value: false);
	}

	public void Init(T tabData)
	{
		this.tabData = tabData;
		OnInit();
	}

	protected virtual void OnShow()
	{
	}

	protected virtual void OnHide()
	{
	}

	protected virtual void OnInit()
	{
	}
}
