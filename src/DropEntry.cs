/*
 * One row of a drop bag. InitFromJson reads the bag Id and one prize, whose type name must be a
 * ServerPrizeType member.
 */
using System;
using System.Collections;

public class DropEntry : MasterListEntry
{
	public string BagId;
	public ServerPrizeData ServerPrize = new ServerPrizeData();

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		BagId = MiniJSONUtils.GetString(ht, "BagId");
		// Enum.Parse throws on any name that is not a ServerPrizeType member.
		ServerPrize.PrizeType = (ServerPrizeType)Enum.Parse(typeof(ServerPrizeType), MiniJSONUtils.GetString(ht, "PrizeType"));
		ServerPrize.PrizeAmount = MiniJSONUtils.GetInt32(ht, "PrizeAmount");
		// PrizeAmount is passed as the fallback for both bounds, so a row with only an amount of
		// 20 gives the range 20 to 20.
		ServerPrize.PrizeMinAmount = MiniJSONUtils.GetInt32(ht, "PrizeMinAmount", ServerPrize.PrizeAmount);
		ServerPrize.PrizeMaxAmount = MiniJSONUtils.GetInt32(ht, "PrizeMaxAmount", ServerPrize.PrizeAmount);
	}
}
