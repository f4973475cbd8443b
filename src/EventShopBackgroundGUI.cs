/*
 * Shows an event's shop background, either downloaded from a URL or taken as a sprite from the
 * shop icon factory, with only the matching image object active.
 */
using UnityEngine;

using UnityEngine.UI;

public class EventShopBackgroundGUI : MonoBehaviour
{
	public Image background;

	public RawImageLoader backgroundURL;

	public void Show(EventData eventData)
	{
		// The http test ignores case, so https links load too. A missing sprite only logs an error
		// and keeps the old one.
		if (eventData.EventShopBackground.StartsWith("http", System.StringComparison.InvariantCultureIgnoreCase))
		{
			background.gameObject.SetActive(value: false);
			backgroundURL.gameObject.SetActive(value: true);
			backgroundURL.LoadFromUrl(eventData.EventShopBackground);
			return;
		}
		background.gameObject.SetActive(value: true);
		backgroundURL.gameObject.SetActive(value: false);
		Sprite icon = MonoBehaviorSingleton<ShopIconFactory>.Instance.GetIcon(eventData.EventShopBackground);
		if (icon != null)
		{
			background.sprite = icon;
		}
		else
		{
			Debug.LogError("Missing shop background " + eventData.EventShopBackground);
		}
	}
}
