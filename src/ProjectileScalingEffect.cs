/*
 * Projectile visual that grows its mesh from zero to its authored scale during fade-in and dims
 * the trail's tint during fade-out. When the fade-out stops, it hides the mesh and stops the
 * trail. It only overrides ProjectileViewEffect hooks, so that base class's timer supplies the
 * normalized time read here.
 */
using UnityEngine;

public class ProjectileScalingEffect : ProjectileViewEffect
{
	public Transform projectileMeshTransform;
	public MissileTrail trail;
	public bool usesTintColor;
	
	private Vector3 originalMeshScale;
	private Material trailMat;
	private Color baseTintColor;

	/// <summary>
	/// The authored scale and trail tint are recorded here, before OnInitialize zeroes the scale or
	/// a fade changes the tint. Renderer.material gives this object its own material copy, so tint
	/// changes affect only this trail.
	/// </summary>
	public void Awake()
	{
		if (this.projectileMeshTransform) {
			this.originalMeshScale = this.projectileMeshTransform.localScale;
		}
		if (this.trail && trail.GetComponent<Renderer>()) {
			this.trailMat = trail.GetComponent<Renderer>().material;
			this.baseTintColor = this.trailMat.GetColor(MonoBehaviorSingleton<MaterialConstants>.Instance.TINT_COLOR);
		}
	}
	
	/// <summary>
	/// Runs on every Initialize. It restores the base tint and reactivates the mesh at zero scale,
	/// so a reused projectile starts fresh.
	/// </summary>
	protected override void OnInitialize()
	{
		if (this.trail) {
			this.trail.Initialize();
			this.trail.StartTrail();
			if (this.trailMat && this.usesTintColor) {
				this.trailMat.SetColor(MonoBehaviorSingleton<MaterialConstants>.Instance.TINT_COLOR,this.baseTintColor);
			}
		}
		
		
		if (this.projectileMeshTransform) {
			this.projectileMeshTransform.gameObject.SetActive(true);
			this.projectileMeshTransform.localScale = Vector3.zero;
		}
	}
	
	protected override void OnUpdateFadeIn()
	{
		float normalizedTime = this.timer.NormalizedTime;
		
		if (this.projectileMeshTransform) {
			this.projectileMeshTransform.localScale = this.originalMeshScale * normalizedTime;
		}
	}
	
	protected override void OnUpdateFadeOut()
	{
		float normalizedTime = this.timer.NormalizedTime;
		
		if (this.trailMat && this.usesTintColor) {
			// The cubic curve leaves most of the dimming for the end. For example, at normalized
			// time 0.5 the tint is still at 0.875.
			this.trailMat.SetColor(MonoBehaviorSingleton<MaterialConstants>.Instance.TINT_COLOR, this.baseTintColor * (1f - normalizedTime * normalizedTime * normalizedTime));
		}
	}
	
	protected override void OnFadeOutStopped()
	{
		if (this.projectileMeshTransform) {
			this.projectileMeshTransform.gameObject.SetActive(false);
		}
		if (this.trail) {
			this.trail.StopTrail();
		}
	}
}
