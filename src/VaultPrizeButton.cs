/*
 * Shows one vault prize as text. Init stores the prize data and must come before Refresh, which
 * formats it.
 */
using UnityEngine;

public class VaultPrizeButton : MonoBehaviour 
{
    public GUI3DText prizeDescription;

    private System.Action<PrizeData> onButtonClick;
    private VaultPrizeData prizeData;

    public void Init(VaultPrizeData prizeData)
    {
        this.prizeData = prizeData;

        prizeDescription.RefreshText();
        Refresh();
    }

    public void Refresh()
    {
        string text = string.Empty;
        // Gives "type: id" when the prize has an id and just the type when it does not. An amount
        // above 1 adds a second line, for example "x3".
        if (!string.IsNullOrEmpty(prizeData.ServerPrize.PrizeId))
        {
            text +=  prizeData.ServerPrize.PrizeType + ": " + prizeData.ServerPrize.PrizeId;
        }
        else 
        {
            text += prizeData.ServerPrize.PrizeType;
        }

        if (prizeData.ServerPrize.PrizeAmount > 1)
        {
            text += "\nx" + prizeData.ServerPrize.PrizeAmount;
        }

        prizeDescription.SetTags(text);
    }
}
