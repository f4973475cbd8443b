/// <summary>
/// This SkillDescriptionProxy is just a proxy for getting the description from SkillEntry.
/// </summary>
public class SkillDescriptionProxy 
{
    private SkillEntry skill;
    private int skillLevel;

    /// <summary>
    /// The level is fixed at construction and used on every ToString call.
    /// </summary>
    public SkillDescriptionProxy(SkillEntry entry, int skillLevel)
    {
        skill = entry;
        this.skillLevel = skillLevel;
    }

    public override string ToString() 
    {
        return skill.GetNiceDescription(skillLevel);
    }
}
