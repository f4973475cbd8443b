using System;
using System.Collections;
using System.Collections.Generic;

public class SkillEntry : MasterListEntry
{
	/// <summary>
	/// Localization key in the "Skills" section; its {0} is the value of the skill's level.
	/// </summary>
	public string Description;
	/// <summary>
	/// One value per level, level 1 first.
	/// </summary>
	public List<int> Values = new List<int>();

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		Description = MiniJSONUtils.GetString(ht, "Description");
		foreach (object value in (ArrayList)ht["Values"])
		{
			Values.Add(Convert.ToInt32(value));
		}
	}

	public string GetNiceDescription(int level)
	{
		return string.Format(GUI3DLocalization.Instance.GetText("Skills", Description, Description), Values[level - 1]);
	}
}
