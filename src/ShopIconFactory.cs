/*
 * Icon factory for shop icons that differs from the base only in its asset folder.
 */
using UnityEngine;

public class ShopIconFactory : IconFactory<ShopIconFactory>
{
	protected override string AssetDirectory 
	{ 
		get
		{ 
			return "Assets/Art/UI/Icons/Shop/";
		} 
	}
}
