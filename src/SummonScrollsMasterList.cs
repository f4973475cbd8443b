/// <summary>
/// Loads the summon scrolls master list under the name summonScrolls, with no added lookups.
/// </summary>
public class SummonScrollsMasterList : MasterList<SummonScrollsMasterList, SummonScrollsEntry>
{
  public SummonScrollsMasterList() : base("summonScrolls")
  {
  }
}
