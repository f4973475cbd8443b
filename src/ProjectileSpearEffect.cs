/*
 * Spear projectile visual. On Initialize it shows the mesh fully opaque with its container
 * unrotated and restarts the trail. During fade-out it wobbles the container with a rotation that
 * decays over time, and fades both the mesh alpha and the trail tint over the second half. When
 * the fade-out stops, it hides the mesh and stops the trail. The base ProjectileViewEffect timer
 * supplies the normalized time.
 */
using UnityEngine;

public class ProjectileSpearEffect : ProjectileViewEffect
{
	public Transform spearMeshContainer;
	public Transform projectileMeshTransform;
	public MissileTrail trail;
	public bool usesTintColor;
	
	private Material mat;
	private Material trailMat;
	private Color baseTintColor;
	private Vector3 wiggleVector = Vector3.zero;

	public void Awake()
	{
		if (this.projectileMeshTransform) {
			// Requires a Renderer on the mesh transform. Renderer.material gives this object its
			// own copy, so alpha changes stay local.
			this.mat = this.projectileMeshTransform.GetComponent<Renderer>().material;
		}
		if (this.trail && trail.GetComponent<Renderer>()) {
			this.trailMat = trail.GetComponent<Renderer>().material;
			this.baseTintColor = this.trailMat.GetColor(MonoBehaviorSingleton<MaterialConstants>.Instance.TINT_COLOR);
		}
	}
	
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
			// Alpha is reset to 1 because a previous fade-out leaves it at or near 0.
			this.mat.SetFloat(MonoBehaviorSingleton<MaterialConstants>.Instance.ALPHA, 1);
		}
		if (this.spearMeshContainer) {
			this.spearMeshContainer.localRotation = Quaternion.identity;
		}
	}
	
	protected override void OnFadeOutStarted()
	{
		// Random x and y in [0,1] are picked once per fade-out as the wobble axis weights. z stays
		// 0, so the spear never rolls.
		this.wiggleVector = new Vector3(Random.value, Random.value, 0);
	}
	
	protected override void OnUpdateFadeOut()
	{
		float normalizedTime = this.timer.NormalizedTime;
		
		if (this.spearMeshContainer) {
			// The sine completes about 3.2 cycles over the fade. The peak angle is 20 degrees
			// times each axis weight, shrinking linearly to 0, so at normalized time 0.5 it is at
			// most 10 degrees per unit weight.
			this.spearMeshContainer.localRotation = Quaternion.Euler(this.wiggleVector * Mathf.Sin(normalizedTime * 20f) * 20 * (1f - normalizedTime));
		}
		
		// t stays 0 for the first half and then rises to 1. For example, normalized time 0.75
		// gives t = 0.5, so alpha and tint are at 0.75.
		float t = (Mathf.Max(normalizedTime - 0.5f, 0) * 2f);
		if (this.projectileMeshTransform) {
			this.mat.SetFloat(MonoBehaviorSingleton<MaterialConstants>.Instance.ALPHA, 1f - t*t);
		}
		
		if (this.trailMat && this.usesTintColor) {
			this.trailMat.SetColor(MonoBehaviorSingleton<MaterialConstants>.Instance.TINT_COLOR, this.baseTintColor * (1f - t*t));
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
