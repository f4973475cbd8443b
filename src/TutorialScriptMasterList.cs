/// <summary>
/// GetScriptById only forwards to GetEntryById on the tutorialScripts list.
/// </summary>
public class TutorialScriptMasterList : MasterList<TutorialScriptMasterList, TutorialScript>
{
	public TutorialScriptMasterList() : base("tutorialScripts")
	{
	}

	public TutorialScript GetScriptById(string id)
	{
		return GetEntryById(id);
	}
}
