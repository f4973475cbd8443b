using System.Collections;
using UnityEngine;

public class TutorialScript : MasterListEntry
{
	public int ReportSteps;

	public override void InitFromJson(Hashtable ht)
	{
		base.InitFromJson(ht);
		ReportSteps = MiniJSONUtils.GetInt32(ht, "ReportSteps");
	}

	/// <summary>
	/// A tutorial step reports the steps from..to-1 of this script; the range must stay within the
	/// script's ReportSteps and the tutorial's last step must end exactly at it. A mismatch is logged.
	/// </summary>
	public void ValidateReportTutorialSteps(int from, int to, bool lastStep)
	{
		if (to > ReportSteps || (lastStep && to != ReportSteps))
		{
			Debug.LogError(string.Format("Tutorial script '{0}': report steps {1}..{2} do not match its {3} report steps", Id, from, to, ReportSteps));
		}
	}
}
