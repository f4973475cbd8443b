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

        // Added once in OnAwake so reopening the screen does not add duplicate listeners.
        rollButton.onClick.AddListener(OnRollButtonClick);
    }
    
    protected override void OnGui3DInit()
    {
        Refresh();
        // Hidden on every init so a blocker left from an earlier roll does not stay.
        rollingBlocker.gameObject.SetActive(false);
    }

    private void Refresh()
    {
    }

    void OnRollButtonClick()
    {
    }

    void OnRollResponse(bool res, VaultPrizeResult prize)
    {
    }

    public void OnDisable()
    {
    }
}
