/*
 * Shows a pooled, spinning buff indicator. StartBuff and EndBuff each play the start/end effect
 * and start a timer that lasts half that effect's duration. During a start, Update grows the scale
 * from 0 to 1 over that timer and then reveals the mesh and the looping particles. During an end,
 * it shrinks the scale from 1 to 0 and then gives the object back to the pool that OnRetrieve
 * stored. The spin and the timer both advance on unscaled time, so the indicator keeps animating
 * while game time is paused.
 */
using UnityEngine;

public class AvatarBuffElement : MonoBehaviour, PoolableObject<AvatarBuffElement>
{
	public Renderer meshRenderer;
	public ParticleSystem ps;
	public ParticleSystem startEndFX;
	
	[HideInInspector]
	public Transform trans;
	private ExtendablePool<AvatarBuffElement> pool;
	private CounterTimer timer;
	public AttributeModifierClassification type;
	
	/// <summary>
	/// Chooses the direction of the scale animation in Update and whether the finished timer means
	/// "reveal" or "return to pool".
	/// </summary>
	private bool ending = false;
	/// <summary>
	/// Accumulated unscaled seconds, used only to drive the continuous spin.
	/// </summary>
	private float guiTime = 0.0f;
	
	/// <summary>
	/// Makes the reveal in Update run once per StartBuff, not once per frame after the timer
	/// completes.
	/// </summary>
	private bool psPlaying = false;
	
	public void Awake()
	{
		this.trans = this.transform;
		// The mesh stays hidden until a start animation has fully grown in.
		this.meshRenderer.enabled = false;
	}
	
	public void StartBuff( bool positive)
	{
		this.timer = new CounterTimer( this.startEndFX != null ?  this.startEndFX.duration/2: 0);
		this.ending = false;
		
		// The loop particles are stopped and cleared here so they only restart once the grow-in
		// timer completes in Update.
		if (this.ps != null) 
		{
			this.ps.Stop();
			this.psPlaying = false;
			this.ps.Clear();
		}
    
		if (startEndFX != null)
			this.startEndFX.Play();
	}
	
	public void EndBuff()
	{
		this.ending = true;
		this.timer = new CounterTimer( this.startEndFX != null ?  this.startEndFX.duration/2: 0);
		if (meshRenderer != null)
			this.meshRenderer.enabled = false;
		
		if (ps != null)
		{
			this.ps.Stop();
			this.psPlaying = false;
			this.ps.Clear();
		}
		if (startEndFX != null)
			this.startEndFX.Play();
	}
	
	public void ReturnToPool()
	{
		this.pool.Return(this);
	}

	public void OnRetrieve(ExtendablePool<AvatarBuffElement> pool)
	{
		this.pool = pool;
	}
	
	public void OnReturn()
	{
	}
	
	public void Update()
	{
		this.guiTime += Time.unscaledDeltaTime;
		float scale = 1.0f ;
		// When the timer test fails, scale stays at 1 and only the rotation is updated.
		if (this.timer)
		{
			// For example, a NormalizedTime of 0.25 gives a scale of 0.25 while starting and 0.75
			// while ending.
			scale = this.ending ? 1.0f- this.timer.NormalizedTime  : this.timer.NormalizedTime;
			if (!psPlaying && this.timer.NormalizedTime >= 1 && !ending)
			{
				meshRenderer.enabled = true;
				if (this.ps != null)
					this.ps.Play();
				psPlaying = true;
			}
		  
			if (this.timer.NormalizedTime >= 1 && this.ending )
			{
				ReturnToPool();
			}
		  // The timer advances after it is read, so the frame that first sees NormalizedTime reach
		  // 1 is the frame that reveals or returns.
		  this.timer.Update(Time.unscaledDeltaTime);
		}
		
		// Adding 0.01 keeps the scale above zero at both ends of the animation. The spin runs at
		// 60 degrees per second around the local up axis.
		this.trans.localScale =  Vector3.one * (scale+0.01f) ;
		this.trans.localRotation = Quaternion.Euler( Vector3.up * this.guiTime * 60.0f);
    
	} 
}
