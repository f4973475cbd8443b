using System;
using UnityEngine;

/// <summary>
/// Moves its object in (intro) or out (outro) over duration seconds. CurrentState is where it is
/// or is going; the object is shown when an intro starts and hidden when an outro ends.
/// </summary>
public class GUI3DTransition : MonoBehaviour
{
	public enum States
	{
		In,
		Out
	}

	public float duration = 0.25f;

	private float timeLeft;

	public States CurrentState { get; private set; }

	public event Action<GUI3DOnTransitionStartEvent> TransitionStartEvent;

	public bool IsTransitioning()
	{
		return timeLeft > 0f;
	}

	public void StartIntroTransition()
	{
		StartTransition(States.In);
	}

	public void StartOutroTransition()
	{
		StartTransition(States.Out);
	}

	private void StartTransition(States state)
	{
		if (CurrentState == state)
		{
			return;
		}
		CurrentState = state;
		timeLeft = duration;
		gameObject.SetActive(true);
		if (TransitionStartEvent != null)
		{
			TransitionStartEvent(new GUI3DOnTransitionStartEvent(this));
		}
	}

	public void Update()
	{
		if (timeLeft > 0f)
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0f && CurrentState == States.Out)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
