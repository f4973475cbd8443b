/*
 * Shows an event's shop icon from a URL or from a named sprite. When the event has no icon name,
 * both image objects are hidden.
 */
using UnityEngine;

using UnityEngine.UI;

public class EventShopIconGUI : MonoBehaviour
{
	public Image shopIcon;

	public RawImageLoader shopIconURL;

	public void Show(EventData eventData)
	{
		if (!string.IsNullOrEmpty(eventData.EventShopIcon))
		{
			// Any case of http, including https, takes the download path.
			if (eventData.EventShopIcon.StartsWith("http", System.StringComparison.InvariantCultureIgnoreCase))
			{
				shopIcon.gameObject.SetActive(value: false);
				shopIconURL.gameObject.SetActive(value: true);
				shopIconURL.LoadFromUrl(eventData.EventShopIcon);
			}
			else
			{
				shopIcon.gameObject.SetActive(value: true);
				shopIconURL.gameObject.SetActive(value: false);
				Sprite icon = MonoBehaviorSingleton<ShopIconFactory>.Instance.GetIcon(eventData.EventShopIcon);
				if (icon != null)
				{
					shopIcon.sprite = icon;
				}
				else
				{
					Debug.LogError("Missing shop icon " + eventData.EventShopIcon);
				}
				// This runs even when the lookup failed, so it resizes to whatever sprite the
				// Image already holds.
				shopIcon.SetNativeSize();
			}
		}
		else
		{
			shopIcon.gameObject.SetActive(value: false);
			shopIconURL.gameObject.SetActive(value: false);
		}
	}
}
