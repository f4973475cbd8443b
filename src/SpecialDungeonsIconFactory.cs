/*
 * Icon factory for special dungeon icons that differs from the base only in its asset folder.
 */
using UnityEngine;

public class SpecialDungeonsIconFactory : IconFactory<SpecialDungeonsIconFactory>
{
	protected override string AssetDirectory 
	{ 
		get
		{ 
			return "Assets/Art/UI/Icons/SpecialDungeons/";
		} 
	}
}
