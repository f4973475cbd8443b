/*
 * A hero prize row: its Id and the hero's AvatarId, read from JSON.
 */
using System.Collections;

public class ServerHeroPrizeEntry : MasterListEntry
{
	public string AvatarId;

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		AvatarId = MiniJSONUtils.GetString(ht, "AvatarId");
	}
}
