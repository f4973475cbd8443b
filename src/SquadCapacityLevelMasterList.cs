/*
 * Sorts squad capacity level entries by CapacityLevel into an array whose index then serves as the
 * level number. Single-level lookups, the smallest level that meets a capacity, and summed gem
 * prices between levels all read that array, so OnInit must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SquadCapacityLevelMasterList : MasterList<SquadCapacityLevelMasterList, SquadCapacityLevelEntry>
{
  private SquadCapacityLevelEntry[] levels;

  public SquadCapacityLevelMasterList() : base("squadCapacityLevel")
  {
  }

  protected override void OnInit()
  {
    List<SquadCapacityLevelEntry> entries = new List<SquadCapacityLevelEntry>(this.Entries);
    // Array position becomes the level, not the CapacityLevel value. The two agree only when the
    // CapacityLevel values run 0, 1, 2 and so on without gaps.
    entries.Sort((x, y) => x.CapacityLevel - y.CapacityLevel);
    this.levels = entries.ToArray();
  }

  public SquadCapacityLevelEntry GetEntryByLevel(int capacityLevel)
  {
    if (capacityLevel < 0 || capacityLevel >= this.levels.Length)
    {
      return null;
    }
    return this.levels[capacityLevel];
  }

  public int GetLevelNeededForCapacity(int capacity)
  {
    for (int index = 0; index < this.levels.Length; ++index)
    {
      if (capacity <= this.levels[index].Capacity)
      {
        return index;
      }
    }
    // Returns -1 when no level reaches the requested capacity.
    return -1;
  }

  public int GetGemsCostToUpgradeToLevel(int fromLevel, int toLevel)
  {
    int gemsCost = 0;
    // Sums the prices from fromLevel up to toLevel minus one, so going from 1 to 3 adds the prices
    // of levels 1 and 2. An invalid level stops the loop early and returns the partial sum.
    for (int capacityLevel = fromLevel; capacityLevel < toLevel; ++capacityLevel)
    {
      SquadCapacityLevelEntry entryByLevel = this.GetEntryByLevel(capacityLevel);
      if (entryByLevel == null)
      {
        Debug.LogError("Invalid level in GetGemsCostToUpgradeToLevel " + capacityLevel);
        return gemsCost;
      }
      gemsCost += entryByLevel.price.Gems;
    }
    return gemsCost;
  }
}
