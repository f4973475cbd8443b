using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screen state machine. A named transition from the table moves to its target state: the
/// current screen is hidden and the target screen opened (when the scene has one of that name).
/// "Back" returns to the state before the current one. Transitions switch at once; one asked for
/// while another runs waits until it ends.
/// </summary>
public class GUI3DTransitionManager
{
	private const string BACK = "Back";

	private Dictionary<string, string> transitions = new Dictionary<string, string>();
	private List<string> history = new List<string>();
	private Queue<Action> waiting = new Queue<Action>();
	private bool executing;

	public string CurrentState { get; private set; }

	public string LastState { get; private set; }

	/// <summary>
	/// The table has one "name target" line per transition; lines starting with # are comments.
	/// </summary>
	public GUI3DTransitionManager(string table)
	{
		foreach (string line in table.Split('\n'))
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 2 && !words[0].StartsWith("#"))
			{
				transitions[words[0]] = words[1];
			}
		}
	}

	public bool IsExecutingTransition()
	{
		return executing;
	}

	public bool IsWaitingTransition()
	{
		return waiting.Count > 0;
	}

	/// <summary>
	/// immediate is accepted for the callers: every transition here is immediate. onFinished runs
	/// once the target is open.
	/// </summary>
	public void ExecuteTransition(string name, GUI3DScreenParameters parameters = null, bool immediate = false, Action onFinished = null)
	{
		if (executing)
		{
			waiting.Enqueue(() => ExecuteTransition(name, parameters, immediate, onFinished));
			return;
		}
		string target;
		if (name == BACK)
		{
			if (history.Count == 0)
			{
				return;
			}
			target = history[history.Count - 1];
			history.RemoveAt(history.Count - 1);
		}
		else if (transitions.TryGetValue(name, out target))
		{
			if (CurrentState != null)
			{
				history.Add(CurrentState);
			}
		}
		else
		{
			Debug.LogError("Unknown transition " + name);
			return;
		}

		executing = true;
		GUI3DScreen current = FindScreen(CurrentState);
		if (current)
		{
			current.gameObject.SetActive(false);
		}
		LastState = CurrentState;
		CurrentState = target;
		GUI3DScreen next = FindScreen(target);
		if (next)
		{
			next.Open(parameters);
		}
		executing = false;

		if (onFinished != null)
		{
			onFinished();
		}
		if (waiting.Count > 0)
		{
			waiting.Dequeue()();
		}
	}

	/// <summary>
	/// The screen in the scene (active or not) whose GameObject has this name, else null.
	/// </summary>
	public GUI3DScreen FindScreen(string name)
	{
		foreach (GUI3DScreen screen in UnityEngine.Object.FindObjectsOfType<GUI3DScreen>(true))
		{
			if (screen.gameObject.name == name)
			{
				return screen;
			}
		}
		return null;
	}
}
