/*
 * Groups transmutation prize entries by tier during OnInit. GetEntriesByTier then returns the
 * stored list for a tier, or a new empty list when the tier has no entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class TransmutationPrizesMasterList : MasterList<TransmutationPrizesMasterList, TransmutationPrizeEntry>
{
  private Dictionary<int, List<TransmutationPrizeEntry>> prizesByTier = new Dictionary<int, List<TransmutationPrizeEntry>>();

  public TransmutationPrizesMasterList() : base("transmutationPrizes")
  {
  }

  public List<TransmutationPrizeEntry> GetEntriesByTier(int tier)
  {
    if (this.prizesByTier.ContainsKey(tier))
    {
      return this.prizesByTier[tier];
    }
    // A fresh list is returned each time, so anything a caller adds to it is not stored.
    return new List<TransmutationPrizeEntry>();
  }

  protected override void OnInit()
  {
    foreach (TransmutationPrizeEntry entry in this.Entries)
    {
      if (!this.prizesByTier.ContainsKey(entry.Tier))
      {
        this.prizesByTier[entry.Tier] = new List<TransmutationPrizeEntry>();
      }
      this.prizesByTier[entry.Tier].Add(entry);
    }
  }

  public string GetDescriptionForTier(int tier)
  {
    return string.Empty;
  }
}
