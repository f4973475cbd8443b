/*
 * A transmutation prize row; Tier is read from JSON for tier lookups.
 */
using System.Collections;

public class TransmutationPrizeEntry : MasterListEntry
{
	public int Tier;

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		Tier = MiniJSONUtils.GetInt32(ht, "Tier");
	}
}
