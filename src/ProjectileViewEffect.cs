/*
 * Base class for projectile visuals that run through fade-in, loop, fade-out and ended states.
 * Callers pass both durations to Initialize, then call StartFadeIn and later StartFadeOut. Update
 * calls the hook for the current state each frame and switches state once the timer's normalized
 * time reaches 1. Subclasses override the virtual hooks and read the protected timer.
 */
using UnityEngine;

public class ProjectileViewEffect : MonoBehaviour
{
	private enum EffectState
	{
		FadingIn,
		Loop,
		FadingOut,
		Ended
	}
	
	/// <summary>
	/// The timer exists only during a fade; StopFadeIn and StopFadeOut set it to null.
	/// </summary>
	protected CounterTimer	timer;
	/// <summary>
	/// The default is FadingIn, but with no timer nothing runs until StartFadeIn is called.
	/// </summary>
	private EffectState		state;
	private float			fadeInDuration;
	private float			fadeOutDuration;
	
	public void Initialize(float fadeInDuration, float fadeOutDuration)
	{
		this.fadeInDuration = fadeInDuration;
		this.fadeOutDuration = fadeOutDuration;
		
		this.OnInitialize();
	}
	
	protected virtual void OnInitialize() {}
	protected virtual void OnUpdateFadeIn() {}
	protected virtual void OnUpdateFadeOut() {}
	protected virtual void OnUpdateLoop() {}
	
	public void Update()
	{
		// Each hook runs before the timer advances. The last hook call of a fade therefore sees
		// NormalizedTime at or past 1, and then its stop handler runs. Ended has no case, so the
		// object sits idle.
		switch (this.state)
		{
			case EffectState.FadingIn:
				if (this.timer != null) {
					this.OnUpdateFadeIn();
					if (this.timer.NormalizedTime >= 1f) {
						this.StopFadeIn();
					}
				}
				break;
			case EffectState.Loop:
				this.OnUpdateLoop();
				break;
			case EffectState.FadingOut:
				if (this.timer != null) {
					this.OnUpdateFadeOut();
					if (this.timer.NormalizedTime >= 1f) {
						this.StopFadeOut();
					}
				}
				break;
		}
		
		// The timer is updated after the switch. After a stop it is null, so this update is
		// skipped.
		if (this.timer != null) {
			this.timer.Update(Time.deltaTime);
		}
	}
	
	public void StartFadeIn()
	{
		this.state = EffectState.FadingIn;
		this.timer = new CounterTimer(this.fadeInDuration);
		
		this.OnFadeInStarted();
	}

	/// <summary>
	/// Can be called from any state, including during fade-in, which replaces the running timer.
	/// </summary>
	public void StartFadeOut()
	{
		this.state = EffectState.FadingOut;
		this.timer = new CounterTimer(this.fadeOutDuration);
		
		this.OnFadeOutStarted();
	}
	
	protected void StopFadeIn()
	{
		this.state = EffectState.Loop;
		this.timer = null;
		
		this.OnFadeInStopped();
	}

	protected void StopFadeOut()
	{
		this.state = EffectState.Ended;
		this.timer = null;
		
		this.OnFadeOutStopped();
	}
	
	protected virtual void OnFadeInStarted() {}
	protected virtual void OnFadeInStopped() {}
	protected virtual void OnFadeOutStarted() {}
	protected virtual void OnFadeOutStopped() {}
}
