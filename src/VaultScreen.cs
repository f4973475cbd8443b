/*
 * Vault screen that lists the current prizes, shows whether the next roll is free or costs gems,
 * and sends roll requests to the server. A blocker object marks a roll in progress: the click
 * handler sets it, and the server response, screen init and disable clear it. Each response
 * redraws the screen from GameData before any won prize is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VaultScreen : GUI3DScreenWithBackButton
{
    public Button rollButton;

    public GameObject rollFreeContainer;
    public GameObject rollCostContainer;
    public GUI3DText rollCostText;
    public GameObject rollingBlocker;

    public GridLayoutGroup prizeButtonsGrid;

    public GameObject noVaultActiveContainer;

    protected override void OnAwake()
    {
        base.OnAwake();

        rollButton.onClick.AddListener(OnRollButtonClick);
    }
    
    protected override void OnGui3DInit()
    {
        Refresh();
        rollingBlocker.gameObject.SetActive(false);
    }

    private void Refresh()
    {
        List<VaultPrizeData> prizes = GameData.Instance.VaultPrizes;
        noVaultActiveContainer.SetActive(prizes.Count == 0);

        // One button per prize: the first one is the template for the missing ones, extras are hidden.
        VaultPrizeButton[] buttons = prizeButtonsGrid.GetComponentsInChildren<VaultPrizeButton>(true);
        // Example: with 2 buttons and 5 prizes, 3 copies of the first button are added, and the
        // new lookup below then finds all 5.
        for (int i = buttons.Length; i < prizes.Count; i++)
        {
            Instantiate(buttons[0], prizeButtonsGrid.transform);
        }
        // The lookup runs again because the earlier array does not contain the buttons just
        // created.
        buttons = prizeButtonsGrid.GetComponentsInChildren<VaultPrizeButton>(true);
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].gameObject.SetActive(i < prizes.Count);
            if (i < prizes.Count)
            {
                buttons[i].Init(prizes[i]);
            }
        }

        bool free = GameData.Instance.PlayerData.VaultFreeRollAvailable;
        rollFreeContainer.SetActive(free);
        rollCostContainer.SetActive(!free);
        // The cost text is set even when the roll is free, with only its container hidden.
        rollCostText.SetTags(GameData.Instance.VaultRollCost.Gems);
    }

    void OnRollButtonClick()
    {
        // The blocker is up while a roll waits for the server.
        if (rollingBlocker.activeSelf)
        {
            return;
        }

        // Without a free roll and with too few gems the player is sent to buy more instead.
        if (!GameData.Instance.PlayerData.VaultFreeRollAvailable && !GameData.Instance.PlayerData.ValidatePrice(GameData.Instance.VaultRollCost))
        {
            GetCurrencyPopup.ShowForGems();
            return;
        }

        rollingBlocker.SetActive(true);
        // The server call is asynchronous. OnRollResponse runs when it answers and lowers the
        // blocker.
        MonoBehaviorSingleton<GameServer>.Instance.RollVault(OnRollResponse);
    }

    void OnRollResponse(bool res, VaultPrizeResult prize)
    {
        rollingBlocker.SetActive(false);
        // Refresh runs on failure as well, so the screen shows the latest GameData either way.
        Refresh();

        if (res)
        {
            MonoBehaviorSingleton<ShowPrizesManager>.Instance.ShowPrizes(new List<PrizeData>() { prize.Prize }, null);
        }
    }

    public void OnDisable()
    {
        // Clears the blocker when the screen closes so it does not stay up the next time the
        // screen opens.
        rollingBlocker.SetActive(false);
    }
}
