/*
 * A portrait row: its Id and the icon name read from JSON.
 */
using System.Collections;

public class PlayerPortraitEntry : MasterListEntry
{
	public string Icon;

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		Icon = MiniJSONUtils.GetString(ht, "Icon");
	}
}
