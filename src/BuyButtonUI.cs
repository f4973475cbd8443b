/*
 * Switches a buy button's layout between gold, gems and in-app purchase, and writes the matching
 * price into its text.
 */
using UnityEngine;

public class BuyButtonUI : MonoBehaviour
{
	private const string BUY_BUTTON_LAYOUT_GOLD = "Gold";

	private const string BUY_BUTTON_LAYOUT_GEMS = "Gems";

	private const string BUY_BUTTON_LAYOUT_IN_APP = "InApp";

	public GUI3DText priceText;

	public GUI3DLayout layout;

	public void Awake()
	{
		if (!layout)
		{
			Debug.LogError("Missing GUI3DLayout", this);
		}
		if (!priceText)
		{
			Debug.LogError("Missing PriceText", this);
		}
	}

	public void Show(int priceGold, int priceGems)
	{
		Show(priceGold, priceGems, null);
	}

	public void Show(int priceGold, int priceGems, string inAppPrice)
	{
		// The in-app price wins, then gems, then gold: Show(100, 5) picks the gems layout showing
		// 5. If all three are empty or zero, nothing changes and the previous layout stays.
		if (!string.IsNullOrEmpty(inAppPrice))
		{
			layout.LoadFromLayout(BUY_BUTTON_LAYOUT_IN_APP);
			priceText.SetTags(inAppPrice);
		}
		else if (priceGems > 0)
		{
			layout.LoadFromLayout(BUY_BUTTON_LAYOUT_GEMS);
			priceText.SetTags(priceGems);
		}
		else if (priceGold > 0)
		{
			layout.LoadFromLayout(BUY_BUTTON_LAYOUT_GOLD);
			priceText.SetTags(priceGold);
		}
	}
}
