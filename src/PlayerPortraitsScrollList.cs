/*
 * Scroll list of portrait entries drawn as PlayerPortraitButton items, adding nothing to its base.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPortraitsScrollList : GUI3DScrollListData<PlayerPortraitButton,PlayerPortraitEntry>
{
    
}
