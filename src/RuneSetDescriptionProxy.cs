/// <summary>
/// This RuneSetDescriptionProxy is just a proxy for getting the description from RuneSetEntry.
/// </summary>
public class RuneSetDescriptionProxy 
{
    private RuneSetEntry entry; 

    /// <summary>
    /// Lets an entry be passed where text is expected; the description is built each time ToString
    /// runs.
    /// </summary>
    public RuneSetDescriptionProxy(RuneSetEntry entry) 
    {
        this.entry = entry;
    }

    public override string ToString()
    {
        return entry.GetNiceDescription();
    }
}
