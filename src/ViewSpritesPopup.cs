/*
 * Popup that shows a list of sprites in a scroll list. Show puts the list into a parameters object
 * for the popup manager. OnGui3DInit then gets it back and fills the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ViewSpritesPopupParameters : GUI3DPopupParameters {
	public List<Sprite> sprites;
}

public class ViewSpritesPopup : GUI3DPopupWithParameters<ViewSpritesPopupParameters> {
	/// <summary>
	/// Id the popup manager uses to find this popup.
	/// </summary>
	public const string POPUP_ID = "ViewSpritesPopup";
	
	public ViewSpritesScrollList scrollList;
	
	protected override void OnGui3DInit(ViewSpritesPopupParameters parameters) {
		scrollList.Init(parameters.sprites, null);
	}
	
	public static void Show(List<Sprite> sprites, GUI3DPopup.OnPopupCloseHandler onClose) {
		ViewSpritesPopupParameters parameters = new ViewSpritesPopupParameters();
		parameters.sprites = sprites;
		
		GUI3DPopupManager.Instance.ShowPopup(POPUP_ID, onClose, parameters);
	}
}
