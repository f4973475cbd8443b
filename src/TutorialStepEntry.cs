/*
 * One tutorial step row read from JSON: the tutorial Id, the step number, the Id of the script it
 * runs, and a report count.
 */
using System.Collections;

public class TutorialStepEntry : MasterListEntry
{
	public string TutorialId;
	public int Step;
	public string ScriptId;
	public int ReportStepsCount;

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		TutorialId = MiniJSONUtils.GetString(ht, "TutorialId");
		Step = MiniJSONUtils.GetInt32(ht, "Step");
		ScriptId = MiniJSONUtils.GetString(ht, "ScriptId");
		ReportStepsCount = MiniJSONUtils.GetInt32(ht, "ReportStepsCount");
	}
}
