/*
 * Puts the list entry's Sprite data into its Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewSpriteItem : GUI3DScrollListItem<Sprite> {
	public Image img;
	
	protected override void OnInit() {
		img.sprite = dataItem;
	}
}
