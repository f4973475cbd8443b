using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list with one row per data element, copied from itemTemplate into content. Rows are kept and
/// reused by the next Init; the template itself stays hidden.
/// </summary>
public class GUI3DScrollListData<TItem, TData> : MonoBehaviour where TItem : GUI3DScrollListItem<TData>
{
	public TItem itemTemplate;
	public RectTransform content;

	protected List<TData> dataItems = new List<TData>();
	protected Action<TData> onClicked;

	private List<TItem> items = new List<TItem>();

	public void Init(List<TData> dataItems, Action<TData> onClicked)
	{
		this.dataItems = dataItems;
		this.onClicked = onClicked;
		gameObject.SetActive(true);
		itemTemplate.gameObject.SetActive(false);
		for (int n = 0; n < dataItems.Count; n++)
		{
			if (n == items.Count)
			{
				items.Add(Instantiate(itemTemplate, content));
			}
			items[n].gameObject.SetActive(true);
			InitItemFromPool(n, items[n]);
		}
		for (int n = dataItems.Count; n < items.Count; n++)
		{
			items[n].gameObject.SetActive(false);
		}
	}

	protected virtual void InitItemFromPool(int n, TItem item)
	{
		item.Init(dataItems[n], onClicked);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Scrolls back to the first row.
	/// </summary>
	public void ResetScroll()
	{
		content.anchoredPosition = Vector2.zero;
	}

	/// <summary>
	/// The row showing dataItem, else null.
	/// </summary>
	public TItem GetItemFromDataItem(TData dataItem)
	{
		for (int n = 0; n < dataItems.Count; n++)
		{
			if (Equals(items[n].dataItem, dataItem))
			{
				return items[n];
			}
		}
		return null;
	}
}
