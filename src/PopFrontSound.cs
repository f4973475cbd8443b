/*
 * Plays the pop-up sound each time the required GUI3DTransition starts a transition while in its
 * In state. It also plays the sound once in Awake if the transition is already In.
 */
using UnityEngine;

/// <summary>
/// Plays a "pop" UI sound when it shows up on screen.
/// </summary>
[RequireComponent(typeof(GUI3DTransition))]
public class PopFrontSound : MonoBehaviour {
	
	private GUI3DTransition transition;
	
	public void Awake () {
		transition = GetComponent<GUI3DTransition>();
		if (transition) {
			// Subscribing before the state check means later transitions also trigger the sound,
			// not only the initial state.
			transition.TransitionStartEvent += OnStartTransition;
			if (transition.CurrentState == GUI3DTransition.States.In) {
				PlaySound(transition.CurrentState);
			}
		}
	}
	
	private void PlaySound(GUI3DTransition.States state) {
		if (state == GUI3DTransition.States.In) {
			SoundManager.Instance.PlayGui(SndIdGame.SND_POP_UP_IN);
		}
	}

	private void OnStartTransition(GUI3DOnTransitionStartEvent evt) {
		PlaySound(((GUI3DTransition)evt.Target).CurrentState);
	}
}
