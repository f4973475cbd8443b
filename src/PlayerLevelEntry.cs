/*
 * One player-level row read from JSON: the level and the PvP currency given on defeat.
 */
using System.Collections;

public class PlayerLevelEntry : MasterListEntry
{
	public int Level;
	public int PvpCurrencyOnDefeat;

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		Level = MiniJSONUtils.GetInt32(ht, "Level");
		PvpCurrencyOnDefeat = MiniJSONUtils.GetInt32(ht, "PvpCurrencyOnDefeat");
	}
}
