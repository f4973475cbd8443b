/*
 * Shows every portrait in a scroll list, highlights the squad's current one, and keeps exactly one
 * item highlighted as the player clicks. Any accept button sends the chosen portrait id to the
 * game server if it differs from the current id, then closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePortraitPopup : GUI3DPopup
{
    public const string GUI_NAME = "ChangePortraitPopup";

    /// <summary>
    /// Every accept button shares one handler, so they all behave the same.
    /// </summary>
    public Button[] acceptButtons;
    public PlayerPortraitsScrollList portraitsScrollList;

    private PlayerPortraitEntry selectedPortrait;

    protected override void OnAwake()
    {
        for (int i = 0; i < this.acceptButtons.Length; i++)
        {
            this.acceptButtons[i].onClick.AddListener(this.OnAcceptButtonClick);
        }
    }

    protected override void OnPopupInit(GUI3DPopupParameters parameters)
    {
        this.portraitsScrollList.Init(MasterList<PlayerPortraitsMasterList, PlayerPortraitEntry>.Instance.Entries, OnPlayerPortraitClicked);

        // This is null when the stored id matches no entry, and then nothing starts highlighted.
        this.selectedPortrait = MasterList<PlayerPortraitsMasterList, PlayerPortraitEntry>.Instance.GetEntryById(GameData.Instance.PlayerData.SquadData.PortraitId);

        if (this.selectedPortrait != null)
        {
            this.portraitsScrollList.GetItemFromDataItem(this.selectedPortrait).SetSelected(true);
        }
    }

    private void OnPlayerPortraitClicked(PlayerPortraitEntry portrait)
    {
        // Clicking the already selected portrait does nothing. Otherwise the old highlight is
        // cleared before the new one is set.
        if (portrait != this.selectedPortrait)
        {
            if (this.selectedPortrait != null)
            {
                this.portraitsScrollList.GetItemFromDataItem(this.selectedPortrait).SetSelected(false);
            }

            this.selectedPortrait = portrait;

            if (this.selectedPortrait != null)
            {
                this.portraitsScrollList.GetItemFromDataItem(this.selectedPortrait).SetSelected(true);
            }
        }
    }

    private void OnAcceptButtonClick()
    {
        // The popup closes with Yes even when no request is sent because the choice is unchanged.
        if (this.selectedPortrait != null && this.selectedPortrait.Id != GameData.Instance.PlayerData.SquadData.PortraitId)
        {
            MonoBehaviorSingleton<GameServer>.Instance.ChangeSquadPortrait(this.selectedPortrait.Id, null);
        }

        Close(PopupResult.Yes, false);
    }
}
