/*
 * Scroll list that holds Sprite data and uses ViewSpriteItem for each entry.
 */
using UnityEngine;

public class ViewSpritesScrollList : GUI3DScrollListData<ViewSpriteItem, Sprite> {
}
