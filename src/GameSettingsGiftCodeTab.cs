/*
 * Builds a gift code from the slot widgets, claims it on the server behind a waiting popup, and
 * reports the outcome with a message popup or the prize display. waitingServer ignores further
 * clicks until the reply arrives.
 */
using UnityEngine;
using System.Collections.Generic;

using Holoville.HOTween;
using UnityEngine.UI;

public class GameSettingsGiftCodeTab : GameSettingsTab
{
	public Button claimButton;
	public GiftCodeTabSlot[] slots;

	private bool waitingServer;
	private GUI3DPopup waitingServerPopup;

	protected override void OnInit()
	{
		claimButton.onClick.AddListener(OnClaimButtonClick);

		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].Init();
		}
	}

	protected override void OnShow()
	{ }

	private string GetCode()
	{
		var code = string.Empty;

		// Slot values are joined in array order with no separator. Slots whose Code prints as "4",
		// "K" and "2" give "4K2", and no slots give an empty string.
		for (int i = 0; i < slots.Length; i++)
		{
			code += slots[i].Code.ToString();
		}

		return code;
	}

	private void OnClaimButtonClick()
	{
		if (waitingServer)
		{
			return;
		}

		waitingServer = true;

		waitingServerPopup = GUI3DPopupManager.Instance.ShowPopup("WaitingServer");

		MonoBehaviorSingleton<GameServer>.Instance.ClaimGiftCode(GetCode(), MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow(), OnClaimGiftCodeComplete);
	}

	private void OnClaimGiftCodeComplete(bool res, ClaimGiftCodeResponse claimResponse)
	{
		waitingServer = false;

		// The waiting popup closes on every reply, whether it failed or not.
		if (waitingServerPopup)
		{
			waitingServerPopup.Close(PopupResult.Cancel, true);
			waitingServerPopup = null;
		}

		// A failed call, or a status outside these four, shows nothing.
		if (res)
		{
			switch (claimResponse.status)
			{
				case ClaimGiftCodeResponseStatus.AlreadyClaimed:
					{
						GUI3DPopupManager.Instance.ShowPopup("MessagePopup", new GUI3DLocalizationTextProxy("GameSettings", "GIFT_CODE_ALREADY_CLAIMED").ToString(), null, null, null, null);
					}
					break;
				case ClaimGiftCodeResponseStatus.NotFound:
					{
						GUI3DPopupManager.Instance.ShowPopup("MessagePopup", new GUI3DLocalizationTextProxy("GameSettings", "GIFT_CODE_NOT_FOUND").ToString(), null, null, null, null);
					}
					break;
				case ClaimGiftCodeResponseStatus.Used:
					{
						GUI3DPopupManager.Instance.ShowPopup("MessagePopup", new GUI3DLocalizationTextProxy("GameSettings", "GIFT_CODE_ALREADY_USED").ToString(), null, null, null, null);
					}
					break;
				case ClaimGiftCodeResponseStatus.Ok:
					{
						// The prizes are copied into a new list for the display.
						MonoBehaviorSingleton<ShowPrizesManager>.Instance.ShowPrizes(new List<PrizeData>(claimResponse.prizes), null);
					}
					break;
			}
		}
	}
}
