/*
 * Icon factory for skill icons that also maps faction names to skill background sprites.
 */
using System;
using UnityEngine;

public class SkillIconFactory : IconFactory<SkillIconFactory>
{
	[Serializable]
	public class SkillBackground
	{
		public string factionName;
		public Sprite sprite;
	}

	protected override string AssetDirectory 
	{ 
		get
		{ 
			return "Assets/Art/UI/Icons/Skills/CharacterSkills/";
		} 
	}

	public SkillBackground[] skillBackgrounds;

	public Sprite GetBackgroundForSkillByFaction(string faction)
	{
		// The first exact, case-sensitive name match wins; no match gives null.
		for (int i = 0; i < skillBackgrounds.Length; i++)
		{
			if (skillBackgrounds[i].factionName == faction)
			{
				return skillBackgrounds[i].sprite;
			}
		}

		return null;
	}
}
