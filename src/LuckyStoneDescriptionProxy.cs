/// <summary>
/// This LuckyStoneDescriptionProxy is just a proxy for getting the description from LuckyStoneEntry.
/// </summary>
public class LuckyStoneDescriptionProxy 
{
    private LuckyStoneEntry entry;

    /// <summary>
    /// Lets an entry be passed where text is expected; the description is built each time ToString
    /// runs.
    /// </summary>
    public LuckyStoneDescriptionProxy(LuckyStoneEntry entry) 
    {
        this.entry = entry;
    }

    public override string ToString()
    {
        return entry.GetNiceDescription();
    }
}
