/*
 * A scroll-list item for one portrait entry that loads its icon and toggles a selection highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPortraitButton : GUI3DScrollListItem<PlayerPortraitEntry>
{     
    public Image image;
    public GameObject selectedContainer;

    protected override void OnInit()
    {
        Sprite spriteIcon = MonoBehaviorSingleton<PlayerPortraitFactory>.Instance.GetIcon(this.dataItem.Icon);
        
        // If no icon is found, the image keeps whatever sprite it already had.
        if (spriteIcon != null)
        {
            this.image.sprite = spriteIcon;
        }

        SetSelected(false);
    }

    public void SetSelected(bool selected)
    {
        this.selectedContainer.SetActive(selected);
    }
}
