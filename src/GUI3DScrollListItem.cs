using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of a GUI3DScrollListData: shows dataItem (in OnInit) and reports clicks on its button.
/// </summary>
public class GUI3DScrollListItem<T> : MonoBehaviour
{
	public Button button;

	private Action<T> onClicked;

	public T dataItem { get; private set; }

	public virtual void Awake()
	{
		button.onClick.AddListener(OnButtonClick);
	}

	public void Init(T dataItem, Action<T> onClicked)
	{
		this.dataItem = dataItem;
		this.onClicked = onClicked;
		OnInit();
	}

	protected virtual void OnInit()
	{
	}

	private void OnButtonClick()
	{
		if (onClicked != null)
		{
			onClicked(dataItem);
		}
	}
}
