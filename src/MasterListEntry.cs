/*
 * Base master-list row. Subclasses call this InitFromJson first so that Id is read.
 */
using System.Collections;

public class MasterListEntry
{
	public string Id;

	public virtual void InitFromJson(Hashtable ht)
	{
		Id = MiniJSONUtils.GetString(ht, "Id");
	}
}
