/*
 * Groups the drop rows by BagId once, in OnInit, so a bag's rows come from one dictionary lookup
 * and keep their order in Entries. GetEntriesByBagId needs OnInit to have run first.
 */
using System.Collections.Generic;

public class DropsMasterList : MasterList<DropsMasterList, DropEntry>
{
	private Dictionary<string, List<DropEntry>> entriesByBagId;

	public DropsMasterList() : base("drops")
	{
	}

	protected override void OnInit()
	{
		entriesByBagId = new Dictionary<string, List<DropEntry>>();
		foreach (DropEntry entry in Entries)
		{
			if (!entriesByBagId.ContainsKey(entry.BagId))
			{
				entriesByBagId.Add(entry.BagId, new List<DropEntry>());
			}
			entriesByBagId[entry.BagId].Add(entry);
		}
	}

	/// <summary>
	/// An unknown bag gives an empty array.
	/// </summary>
	public DropEntry[] GetEntriesByBagId(string bagId)
	{
		List<DropEntry> list;
		// Returns a new array each time, so a caller that edits it leaves the index unchanged.
		return entriesByBagId.TryGetValue(bagId, out list) ? list.ToArray() : new DropEntry[0];
	}
}
