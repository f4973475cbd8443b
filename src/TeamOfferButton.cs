using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pooled button for one shop offer on the team screen: shows the offer's icon and opens its
/// special offer popup; a purchase refreshes the team screen.
/// </summary>
public class TeamOfferButton : MonoBehaviour
{
	public Button button;
	public Image icon;

	public ShopEntry ShopEntry { get; private set; }

	public void Awake()
	{
		button.onClick.AddListener(OnClick);
	}

	public void InitFirstTimeOffer()
	{
		Init(GameConstants.FirstTimeOfferShopId);
	}

	public void InitSecondTimeOffer()
	{
		Init(GameConstants.SecondTimeOfferShopId);
	}

	public void InitPackOffer(PackOfferData offer)
	{
		Init(offer.ShopEntryId);
	}

	private void Init(string shopEntryId)
	{
		ShopEntry = MasterList<ShopMasterList, ShopEntry>.Instance.GetEntryById(shopEntryId);
		if (ShopEntry != null)
		{
			icon.sprite = MonoBehaviorSingleton<ShopIconFactory>.Instance.GetIcon(ShopEntry.Icon);
		}
	}

	private void OnClick()
	{
		if (ShopEntry != null)
		{
			SpecialOfferPopup.Show(ShopEntry, OnSpecialOfferPopupClosed);
		}
	}

	private void OnSpecialOfferPopupClosed(GUI3DPopup popup, PopupResult result)
	{
		if (result == PopupResult.Confirm)
		{
			TeamScreen.ForceRefresh();
		}
	}
}
