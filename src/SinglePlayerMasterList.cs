/*
 * Indexes single-player entries by campaign and difficulty. OnInit sorts every entry into a
 * per-campaign array of lists, one list per difficulty. GetEntriesByCampaignIdAndDifficulty
 * returns those lists directly, while IsDifficultyUnlocked scans the raw entries instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class SinglePlayerMasterList : MasterList<SinglePlayerMasterList, SinglePlayerEntry>
{
  /// <summary>
  /// Each array has NumDifficulties slots, indexed by the difficulty's integer value. Every slot
  /// holds a list, which may be empty.
  /// </summary>
  private Dictionary<string, List<SinglePlayerEntry>[]> entriesByCampaignId;

  public SinglePlayerMasterList() : base("singlePlayer")
  {
  }

  public List<SinglePlayerEntry> GetEntriesByCampaignIdAndDifficulty(string campaignId, SinglePlayerDifficulty difficulty)
  {
    if (this.entriesByCampaignId.ContainsKey(campaignId))
    {
      return this.entriesByCampaignId[campaignId][(int) difficulty];
    }
    // An unknown campaign gives null, while a known campaign with no entries at that difficulty
    // gives an empty list.
    return null;
  }

  protected override void OnInit()
  {
    this.entriesByCampaignId = new Dictionary<string, List<SinglePlayerEntry>[]>();
    foreach (SinglePlayerEntry entry in this.Entries)
    {
      if (!this.entriesByCampaignId.ContainsKey(entry.CampaignId))
      {
        List<SinglePlayerEntry>[] listsByDifficulty = new List<SinglePlayerEntry>[SinglePlayerDifficultyUtils.NumDifficulties];
        for (int index = 0; index < SinglePlayerDifficultyUtils.NumDifficulties; ++index)
        {
          listsByDifficulty[index] = new List<SinglePlayerEntry>();
        }
        this.entriesByCampaignId.Add(entry.CampaignId, listsByDifficulty);
      }
      this.entriesByCampaignId[entry.CampaignId][(int) entry.Difficulty].Add(entry);
    }
  }

  public bool IsDifficultyUnlocked(SinglePlayerDifficulty difficulty)
  {
    for (int index = 0; index < this.Entries.Count; ++index)
    {
      if (this.Entries[index].Difficulty == difficulty && this.Entries[index].Unlocked)
      {
        return true;
      }
    }
    return false;
  }
}
