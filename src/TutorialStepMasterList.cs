/*
 * Indexes tutorial steps by tutorial id, keeping the order in which they appear in Entries, and
 * collects every step numbered 0 as a first step. OnInit also logs steps that lack a script id or
 * whose script cannot be found. It then walks each tutorial's steps and asks each script to
 * validate its range of report steps. Step lookups use list position, not the Step value, and
 * GetFirstSteps returns the stored list itself rather than a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TutorialStepMasterList : MasterList<TutorialStepMasterList, TutorialStepEntry>
{
  public const string TUTORIAL_START = "TutorialStart";
  public const string TUTORIAL_MULTIPLAYER = "TutorialMultiplayer";
  public const string TUTORIAL_QUEST = "TutorialQuest";
  public const string TUTORIAL_RUNES = "TutorialGear";
  private Dictionary<string, List<TutorialStepEntry>> stepsById;
  private List<TutorialStepEntry> firstSteps;

  public TutorialStepMasterList() : base("tutorialSteps")
  {
  }

  public List<TutorialStepEntry> GetFirstSteps()
  {
    return this.firstSteps;
  }

  public TutorialStepEntry GetEntryByIdAndStep(string id, int step)
  {
    if (!string.IsNullOrEmpty(id) && this.stepsById.ContainsKey(id))
    {
      List<TutorialStepEntry> steps = this.stepsById[id];
      // Uses the position in the tutorial's list, not entry.Step; a step past the end gives null.
      if (step < steps.Count)
      {
        return steps[step];
      }
    }
    return null;
  }

  public TutorialStepEntry[] GetStepsById(string tutorialId)
  {
    // Returns a new array copy, and an empty array for an unknown id.
    if (this.stepsById.ContainsKey(tutorialId))
    {
      return this.stepsById[tutorialId].ToArray();
    }
    return new TutorialStepEntry[0];
  }

  public TutorialStepEntry GetLastEntryById(string id)
  {
    if (!string.IsNullOrEmpty(id) && this.stepsById.ContainsKey(id))
    {
      List<TutorialStepEntry> steps = this.stepsById[id];
      // The last step by list order, which follows the order of Entries.
      return steps[steps.Count - 1];
    }
    return null;
  }

  protected override void OnInit()
  {
    this.stepsById = new Dictionary<string, List<TutorialStepEntry>>();
    this.firstSteps = new List<TutorialStepEntry>();
    foreach (TutorialStepEntry entry in this.Entries)
    {
      // Logging does not skip the entry; it is still indexed below.
      if (string.IsNullOrEmpty(entry.ScriptId))
      {
        Debug.LogError(string.Format("Tutorial Step '{0}' has no ScriptId", entry.Id));
      }
      if (!string.IsNullOrEmpty(entry.ScriptId) && TutorialScriptMasterList.Instance.GetScriptById(entry.ScriptId) == null)
      {
        Debug.LogError(string.Format("Tutorial Step '{0}': No ScriptId with id '{1}' found", entry.Id, entry.ScriptId));
      }
      if (!this.stepsById.ContainsKey(entry.TutorialId))
      {
        this.stepsById.Add(entry.TutorialId, new List<TutorialStepEntry>());
      }
      this.stepsById[entry.TutorialId].Add(entry);
      // Step 0 marks a first step regardless of the entry's position in the list.
      if (entry.Step == 0)
      {
        this.firstSteps.Add(entry);
      }
    }
    foreach (KeyValuePair<string, List<TutorialStepEntry>> keyValuePair in this.stepsById)
    {
      // reportedSteps is the running count of report steps within one tutorial. Each script checks
      // its range, for example 0..2 and then 2..5 for steps that report 2 and 3.
      int reportedSteps = 0;
      foreach (TutorialStepEntry step in keyValuePair.Value)
      {
        // Steps without a valid script do not advance reportedSteps, so later ranges do not count
        // them.
        if (!string.IsNullOrEmpty(step.ScriptId))
        {
          TutorialScript script = TutorialScriptMasterList.Instance.GetScriptById(step.ScriptId);
          if (script != null)
          {
            // Tells the script whether it covers the tutorial's final step in list order.
            bool lastStep = keyValuePair.Value.IndexOf(step) == keyValuePair.Value.Count - 1;
            script.ValidateReportTutorialSteps(reportedSteps, reportedSteps + step.ReportStepsCount, lastStep);
            reportedSteps += step.ReportStepsCount;
          }
        }
      }
    }
  }
}
