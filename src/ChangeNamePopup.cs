/*
 * Lets the player rename their squad, paying with either one change-name token or a fixed gem
 * cost. Every frame, Update compares the input field with the current squad name and, while they
 * match, disables both buttons and shows the text dimmed and in italics. Either button opens a
 * localized confirmation popup with the new name filled in. On Yes, the matching callback sends
 * the field's text to the game server with a flag saying whether gems pay, then closes this popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeNamePopup : GUI3DPopup
{
    public static string GUI_NAME = "ChangeNamePopup";

    public InputField nameField;
    public Button useButton;
    public Button buyButton;

    public GUI3DText tokensAmountText;
    public GUI3DText gemsCostText;

    protected override void OnAwake()
    {
        this.useButton.onClick.AddListener(this.OnUseButton);
        this.buyButton.onClick.AddListener(this.OnBuyButton);
    }

    protected override void OnPopupInit(GUI3DPopupParameters parameters)
    {   
        // Reads the token count once, at init, so the shown amount does not refresh while the
        // popup stays open.
        this.tokensAmountText.SetTags(GameData.Instance.PlayerData.Inventory.GetResourcesAmount("changeNameToken"));
        this.gemsCostText.SetTags(GameConstants.changeNameGemsCost);

        // Prefilling the current name starts the popup in the "same name" state, so both buttons
        // begin disabled.
        this.nameField.text = GameData.Instance.PlayerData.SquadData.Name;
    }

    public void Update()
    {
        // This is an exact, case-sensitive match, so changing only the letter case counts as a new
        // name.
        bool isSameName = (this.nameField.text == GameData.Instance.PlayerData.SquadData.Name);

        // Using a token needs at least one in the inventory, while the gem button is checked only
        // when clicked.
        this.useButton.interactable = GameData.Instance.PlayerData.Inventory.HasResources("changeNameToken", 1) && !isSameName;
        this.buyButton.interactable = !isSameName;

        Color c = this.nameField.textComponent.color;
        // Half alpha marks the unchanged name as a placeholder-like value.
        c.a = isSameName ? 0.5f : 1f;

        this.nameField.textComponent.fontStyle = isSameName ? FontStyle.Italic : FontStyle.Normal;
        this.nameField.textComponent.color = c;
    }

    private void OnUseButton()
    {
        string confirmationText = GUI3DLocalization.Instance.GetText("ConfirmationPopup", "CHANGE_NAME", string.Empty);
        confirmationText = confirmationText.Replace("{newName}", this.nameField.text);

        GUI3DPopupManager.Instance.ShowPopup("ConfirmationPopup", confirmationText, null, null, ConfirmChangeNameWithToken, null);
    }

    private void OnBuyButton()
    {
        List<PriceData> costs = new List<PriceData>(){ new PriceData(0, GameConstants.changeNameGemsCost) };

        // If the player cannot pay, the gem purchase popup opens and no confirmation is shown.
        if (!GameData.Instance.PlayerData.ValidatePrice(costs[0]))
        {
            GetCurrencyPopup.ShowForGems();
            return;
        }

        string confirmationText = GUI3DLocalization.Instance.GetText("ConfirmationPopup", "CHANGE_NAME", string.Empty);
        confirmationText = confirmationText.Replace("{newName}", this.nameField.text);

        GUI3DPopupManager.Instance.ShowPopup("ConfirmationPopup", confirmationText, null, null, ConfirmChangeNameWithGems, null);
    }

    private void ConfirmChangeNameWithGems(GUI3DPopup popup, PopupResult res)
    {
        if (res == PopupResult.Yes)
        {
            ChangeName(true);
            this.Close(PopupResult.Yes, false);
        }
    }

    private void ConfirmChangeNameWithToken(GUI3DPopup popup, PopupResult res)
    {
        if (res == PopupResult.Yes)
        {
            ChangeName(false);
            this.Close(PopupResult.Yes, false);
        }
    }

    private void ChangeName(bool useGems)
    {
        // The field is read at confirm time, so the name sent is whatever the field holds when Yes
        // is pressed.
        MonoBehaviorSingleton<GameServer>.Instance.ChangeSquadName(this.nameField.text, useGems, null);
    }
}
