/*
 * Base for the friend tabs: Show records the owning screen, activates the object and calls OnShow,
 * while Hide deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendTab : MonoBehaviour
{
	public Toggle toggle;
	protected FriendScreen friendScreen;
	protected bool visible;

	public virtual void Awake()
	{ }

	public void Show(FriendScreen friendScreen)
	{
		this.friendScreen = friendScreen;
		visible = true;

		gameObject.SetActive(true);

		OnShow();
	}

	public void Hide()
	{
		// OnHide runs once per visible period, even though the screen hides every unselected tab
		// on each toggle change.
		if (visible)
		{
			OnHide();
			visible = false;
		}
		gameObject.SetActive(false);
	}

	public void Init()
	{
		OnInit();
	}

	protected virtual void OnShow()
	{}

	protected virtual void OnHide()
	{ }

	protected virtual void OnInit()
	{}
}
