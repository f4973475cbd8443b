/*
 * Shows the squad's hero count against barracks capacity and switches the button layout between
 * recruiting, buying an expansion and a maxed-out state. Update polls every frame but redraws only
 * when the count or the capacity changes; the -1 starting values force the first redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamSquadCapacityButton : MonoBehaviour
{
    public GUI3DLayout layout;
    public GUI3DText amountText;
    public Button recruitButton;
    public Button levelUpCapacityButton;

    private int lastAmount = -1;
    private int lastCapacity = -1;

    public void Awake()
    {
        recruitButton.onClick.AddListener(OnRecruitButton);
        levelUpCapacityButton.onClick.AddListener(OnLevelUpCapacityButton);
    }

    public void Update()
    {
        SquadData squadData = GameData.Instance.PlayerData.SquadData;
        int amount = squadData.Heroes.Count;
        int capacity = squadData.BarracksCapacity;
        if (lastAmount != amount || lastCapacity != capacity)
        {
            lastAmount = amount;
            lastCapacity = capacity;

            amountText.SetTags(amount, capacity);
            // Free slots load Recruit; a full squad loads Expansion if capacity can still be
            // raised, otherwise MaxHeroes. Example: 12 of 12 with no level-up left loads
            // MaxHeroes.
            if (amount < capacity)
            {
                layout.LoadFromLayout("Recruit");
            }
            else if (squadData.CanLevelUpCapacity)
            {
                layout.LoadFromLayout("Expansion");
            }
            else
            {
                layout.LoadFromLayout("MaxHeroes");
            }
        }
    }

    public void OnRecruitButton()
    {
        ShopScreen.Show(ShopScreenTabIndex.Summons, null, false);
    }

    public void OnLevelUpCapacityButton()
    {
        MonoBehaviorSingleton<GUI3DManager>.Instance.ActivateGUI(BuyExpansionScreen.GUI_NAME, null);
    }
}
