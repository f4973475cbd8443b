/// <summary>
/// A summon scroll row with only the base Id.
/// </summary>
public class SummonScrollsEntry : MasterListEntry
{
}
