/// <summary>
/// Loads the skill master list under the name skills, with no extra indexing.
/// </summary>
public class SkillMasterList : MasterList<SkillMasterList, SkillEntry>
{
  public SkillMasterList() : base("skills")
  {
  }
}
