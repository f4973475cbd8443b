/*
 * Drives the battle camera. For each battle it reads a MapCameraInfo to get the default and boss
 * poses, and applies the map's skybox and lighting. Update eases position, rotation and field of
 * view toward targets set by the smoothing, follow and reset methods, and drops each smoother once
 * it reaches its target. Only when all three smoothers are gone and no shake is running does a
 * slow random drift play around the resting pose. Animated cameras disable this camera while they
 * play and are stopped from Update once every one reports done. Update does nothing outside the
 * battle game states.
 */
using UnityEngine;

public class BattleCamera : MonoBehaviorSingleton<BattleCamera>
{
	/// <summary>
	/// In the editor, setting this skips every write to the camera transform and FOV, while the
	/// smoothing state still advances.
	/// </summary>
	public bool editorDontMove = false;
	
	private MapCameraInfo mapCameraInfo;
	
	/// <summary>
	/// The resting pose that ResetToDefault returns to and that the idle drift moves around. It is
	/// copied from the map's default camera or boss camera.
	/// </summary>
	private Vector3 defaultPosition;
	private Quaternion defaultRotation;
	private Vector3 defaultLookAtPosition;
	private float defaultFov;
	
	private Camera cam;
	/// <summary>
	/// Captured in Initialize. OnBattleDestroyed sets the mask to 0 and OnBattleCreated restores
	/// this value.
	/// </summary>
	private int battleCullingMask;
	
	private float smoothPositionTime = 0;
	/// <summary>
	/// Each smoother paired with its time field is active only while it is non-null.
	/// </summary>
	private SmoothVector3 smoothPosition;
	
	private float smoothRotationTime = 0;
	private SmoothQuaternion smoothRotation;
	
	private float smoothFovTime = 0;
	private SmoothFloat smoothFov;
	/// <summary>
	/// While set, Update retargets position and rotation to this transform every frame.
	/// </summary>
	private Transform specialCameraTransform;
	
	/// <summary>
	/// Update sets the position target to the average position of these transforms, pulled back
	/// along the camera's forward by transformToFollowDistance.
	/// </summary>
	private Transform[] transformsToFollow;
	private float transformToFollowDistance;

	private float shakeDuration;
	private float shakeTime;
	/// <summary>
	/// shakeTime counts up to shakeSmoothTime; the force itself fades over shakeDuration.
	/// </summary>
	private float shakeSmoothTime;
	private float shakeForce;
	private Vector3 shakeOffset;
	private Vector3 shakeVelocity;
	private bool shakeInverted;

	private bool noiseStarted;
	/// <summary>
	/// The position the drift was centred on when it last (re)started. StopNoise forces it to be
	/// recaptured.
	/// </summary>
	private Vector3 noiseStartingPosition;
	private SmoothVector3 noiseSmoothPosition;
	private float noiseSmoothPositionChangeTime;
	
	/// <summary>
	/// Null when nothing is playing; IsPlayingAnimatedCameras tests exactly this.
	/// </summary>
	private AnimatedCamera[] playingAnimatedCameras;
	
	private bool phaseHasBoss;
	
	public MapCameraInfo MapCameraInfo { get { return this.mapCameraInfo; } }
	public Camera Cam { get { return this.cam; } }
	
	protected override void Initialize()
	{
		this.cam = GetComponent<Camera>();
		this.battleCullingMask = this.cam.cullingMask;
		
		// Running the teardown path here makes the camera start out with no skybox, black lighting
		// and an empty culling mask until a battle is created.
		OnBattleDestroyed();
	}
	
	void SetSkybox(Material customSkybox)
	{
		RenderSettings.skybox = customSkybox;
		// A null material falls back to clearing with the solid background colour.
		if (customSkybox) {
			cam.clearFlags = CameraClearFlags.Skybox;
		}
		else {
			cam.clearFlags = CameraClearFlags.Color;
		}
	}
	
	void SetAmbientLight(Color color)
	{
		RenderSettings.ambientLight = color;
	}

	void SetBackgroundColor(Color color)
	{
		cam.backgroundColor = color;
	}
	
	public bool HasBattleEndAnimation()
	{
		// Unlike PlayEndCinematic, this check ignores whether the current phase has a boss.
		return mapCameraInfo.endBossCamera != null;
	}
	
	public void PlayEndCinematic()
	{
		if (this.phaseHasBoss && mapCameraInfo.endBossCamera) {
			this.PlayAnimatedCamera(mapCameraInfo.endBossCamera);
		}
	}
	
	public bool IsPlayingAnimatedCameras { get { return this.playingAnimatedCameras != null; } }
	public bool ShouldShowInGameCharacters {
		get {
			// Characters show once every animated camera is done, or when none is playing.
			// Otherwise they are hidden if any playing camera has showInGameCharacters set to
			// false.
			if (this.IsPlayingAnimatedCamerasDone)
				return true;
				
			if (this.IsPlayingAnimatedCameras) {
				for (int i = 0; i < this.playingAnimatedCameras.Length; i++) {
					if (this.playingAnimatedCameras[i].showInGameCharacters == false)
						return false;
				}
			}
			
			return true;
		}
	}
	
	public bool IsPlayingAnimatedCamerasDone {
		get {
			if (this.IsPlayingAnimatedCameras) {
				for (int i = 0; i < this.playingAnimatedCameras.Length; i++) {
					if (!this.playingAnimatedCameras[i].IsDone) {
						return false;
					}
				}
			} 
			
			// Also true when no animated cameras are playing.
			return true;
		}
	}
	
	public void PlayAnimatedCamera(AnimatedCamera camera)
	{
		if (camera != null) {
			this.PlayAnimatedCameras(new AnimatedCamera[]{ camera });
		} 
		
	}
	
	public void PlayAnimatedCameras(AnimatedCamera[] cameras)
	{
		// Any previous set is stopped first, so a null or empty array just ends the current
		// playback and re-enables this camera.
		StopAnimatedCameras();
		
		if (cameras != null && cameras.Length > 0) {
			this.playingAnimatedCameras = cameras;

			this.cam.enabled = false;
			
			for (int i = 0; i < this.playingAnimatedCameras.Length; i++) {
				this.playingAnimatedCameras[i].Play();
			}
		}
	}
	
	/// <summary>
	/// Returns whether anything was stopped; Update uses that to restart the drift from the new
	/// pose.
	/// </summary>
	public bool StopAnimatedCameras()
	{
		if (this.playingAnimatedCameras != null) {
			
			for (int i = 0; i < this.playingAnimatedCameras.Length; i++) {
				this.playingAnimatedCameras[i].Stop();
			}
			
			this.playingAnimatedCameras = null;
			this.cam.enabled = true;
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Only sets the target; Update does the movement. An active follow or source transform
	/// overwrites this target on the next frame.
	/// </summary>
	public void SmoothPositionTo(Vector3 position, float smoothTime)
	{
		this.smoothPositionTime = smoothTime;
		this.smoothPosition = new SmoothVector3(this.transform.position);
		this.smoothPosition.Target = position;
		
		this.StopNoise();
	}
	
	public void SmoothFovTo(float fov, float smoothTime)
	{
		// A smoothTime of zero or less applies the FOV at once and cancels any FOV smoothing.
		if (smoothTime > 0) {
			this.smoothFovTime = smoothTime;
			this.smoothFov = new SmoothFloat(this.cam.fieldOfView);
			this.smoothFov.Target = fov;
		}
		else {
			if (this.IsCameraMovementEnabled()) {
				this.cam.fieldOfView = fov;
			}
			
			this.smoothFov = null;
		}
		
		this.StopNoise();
	}
	
	public void UseTransformAsSource(Transform specialCameraTransform, float fov, float smoothTime = 0.1f)
	{
		this.transformsToFollow = null;
		
		this.specialCameraTransform = specialCameraTransform;
		this.smoothPositionTime = smoothTime;
		this.smoothRotationTime = smoothTime;
		// The smoothers begin at this transform's pose rather than the camera's. The FOV is
		// clamped, so for example 120 becomes 90.
		this.smoothFov = new SmoothFloat(Mathf.Clamp(fov, 10f, 90f));
		this.smoothRotation = new SmoothQuaternion(specialCameraTransform.rotation);
		this.smoothPosition = new SmoothVector3(specialCameraTransform.position);
	}
	
	public void SmoothFollow(Transform[] transformsToFollow, float distance, float smoothTime = 0.1f)
	{
		this.smoothPositionTime = smoothTime;
		this.transformsToFollow = transformsToFollow;
		this.transformToFollowDistance = distance;
		// Only position changes while following; rotation and FOV smoothing are dropped, so the
		// camera keeps its current orientation.
		this.smoothFov = null;
		this.smoothRotation = null;
		
		this.smoothPosition = new SmoothVector3(this.transform.position);
		
		this.StopNoise();
	}
	
	public void ResetToDefault(bool smooth = false, float smoothTime = 0.5f)
	{
		this.transformsToFollow = null;
		this.specialCameraTransform = null;
		
		// A non-smooth reset snaps to the default pose and clears all smoothers. A smooth reset
		// eases all three toward the default over smoothTime.
		if (!smooth) {
			
			if (this.IsCameraMovementEnabled()) {
				this.transform.position = this.defaultPosition;
				this.transform.rotation = this.defaultRotation;
				this.cam.fieldOfView = this.defaultFov;
			}
			
			this.smoothPosition = null;
			this.smoothRotation = null;
			this.smoothFov = null;
		}
		else {
			
			this.smoothPositionTime = smoothTime;
			this.smoothPosition = new SmoothVector3(this.transform.position);
			this.smoothPosition.Target = this.defaultPosition;
			
			this.smoothRotationTime = smoothTime;
			this.smoothRotation = new SmoothQuaternion(this.transform.rotation);
			this.smoothRotation.Target = this.defaultRotation;
			
			this.smoothFovTime = smoothTime;
			this.smoothFov = new SmoothFloat(this.cam.fieldOfView);
			this.smoothFov.Target = this.defaultFov;
		}
		
		this.StopNoise();
	}
	
	public void OnPhaseTransitionEnded(TurnBattleSimulation.SimulationPhaseConfiguration phase)
	{
		// In a boss phase this plays the intro animation and snaps to the boss pose. Otherwise it
		// only swaps the stored defaults to the default camera, so the camera moves there on the
		// next reset. The boss branch also requires bossCameraLookAtCenter to be assigned.
		this.phaseHasBoss = phase.HasBoss;
		
		if (this.phaseHasBoss && mapCameraInfo.introBossCamera) {
			this.PlayAnimatedCamera(mapCameraInfo.introBossCamera);
		}
		
		if (this.phaseHasBoss && mapCameraInfo.bossCamera) {
			this.defaultPosition = mapCameraInfo.bossCamera.transform.position;
			this.defaultRotation = mapCameraInfo.bossCamera.transform.rotation;
			this.defaultFov = mapCameraInfo.bossCamera.fieldOfView;
			this.defaultLookAtPosition = mapCameraInfo.bossCameraLookAtCenter.position;
			this.ResetToDefault();
		}
		else if (mapCameraInfo.defaultCamera) {
			this.defaultPosition = mapCameraInfo.defaultCamera.transform.position;
			this.defaultRotation = mapCameraInfo.defaultCamera.transform.rotation;
			this.defaultFov = mapCameraInfo.defaultCamera.fieldOfView;
			this.defaultLookAtPosition = mapCameraInfo.defaultCameraLookAtCenter.position;
		}
	}
	
	public void OnBattleCreated(WorldMap worldMap)
	{
		this.mapCameraInfo = worldMap.mapCameraInfo;
		if (this.mapCameraInfo == null) {
			// The fallback info has no cameras, so the stored defaults keep their previous values.
			this.mapCameraInfo = global::MapCameraInfo.CreateDefault();
		}
		
		// Only the transforms and FOV of the info's cameras are read as poses; its object is
		// deactivated.
		this.mapCameraInfo.gameObject.SetActive(false);
		
		if (mapCameraInfo.defaultCamera) {
			
			this.defaultPosition = mapCameraInfo.defaultCamera.transform.position;
			this.defaultRotation = mapCameraInfo.defaultCamera.transform.rotation;
			this.defaultFov = mapCameraInfo.defaultCamera.fieldOfView;
			this.defaultLookAtPosition = mapCameraInfo.defaultCameraLookAtCenter.position;
			this.ResetToDefault();
		}
		
		this.cam.cullingMask = this.battleCullingMask;
		
		if (worldMap) {

			this.SetSkybox(worldMap.skybox);
			this.SetAmbientLight(worldMap.ambientLight);
			this.SetBackgroundColor(worldMap.backgroundColor);
		}
	}
	
	public void OnBattleDestroyed()
	{
		StopAnimatedCameras();

		this.SetSkybox(null);
		this.SetAmbientLight(Color.black);
		this.SetBackgroundColor(Color.black);
		
		this.cam.cullingMask = 0;
		this.smoothPosition = null;
		this.smoothRotation = null;
		this.smoothFov = null;
		
		this.StopNoise();
	}
	
	public void Update()
	{
		// Outside the loading, playing, battle-end and post-end states, the camera is left
		// untouched.
		if (MonoBehaviorSingleton<GameLogic>.Instance.State != GameState.LoadingBattle && 
			MonoBehaviorSingleton<GameLogic>.Instance.State != GameState.PlayingBattle && 
			MonoBehaviorSingleton<GameLogic>.Instance.State != GameState.PlayingBattleEnd && 
			MonoBehaviorSingleton<GameLogic>.Instance.State != GameState.PostEndGame)
		{
			return;
		}
		
		float dt = Time.deltaTime;
		
		// A zero delta (paused time) skips everything, including the drift, even though the drift
		// itself runs on unscaled time.
		if (dt == 0)
			return;
			
		if (this.IsPlayingAnimatedCamerasDone) {
			if (this.StopAnimatedCameras()) {
				noiseStarted = false;
			}
		}

		if (specialCameraTransform != null) {
			if (this.smoothPosition != null) {
				this.smoothPosition.Target = specialCameraTransform.position;
			}
			
			if (this.smoothRotation != null) {
				this.smoothRotation.Target = specialCameraTransform.rotation;
			}
		}
		
		

		if (this.transformsToFollow != null && this.transformsToFollow.Length > 0 && this.smoothPosition != null) {
			Vector3 center = Vector3.zero;
			for (int i = 0; i < this.transformsToFollow.Length; i++) {
				center += this.transformsToFollow[i].position;
			}
			// For example, targets at (0,0,0) and (4,0,2) average to (2,0,1). A distance of 10
			// then places the target 10 units back along the camera's forward.
			center /= this.transformsToFollow.Length;
			
			this.smoothPosition.Target = center - this.transform.forward * this.transformToFollowDistance;
		}
		
		if (this.smoothPosition != null) {

			Vector3 v = this.smoothPosition.Update(this.smoothPositionTime, dt);
			if (this.IsCameraMovementEnabled()) {
				this.cam.transform.position = v;
			}
			
			// The position smoother is kept while following, tracking a source or shaking. Shake
			// adds its offset onto the current position, so the smoother must rewrite the base
			// position each frame or the offsets would build up.
			if (this.transformsToFollow == null && this.specialCameraTransform == null && !this.IsShaking()) {
				// A squared distance below 0.01 means the camera is within 0.1 units of the
				// target.
				if (Mathf.Abs((this.smoothPosition.Value - this.smoothPosition.Target).sqrMagnitude) < 0.01f) {
					this.smoothPosition = null;
				}
			}
		}
		
		if (this.smoothRotation != null) {

			Quaternion v = this.smoothRotation.Update(this.smoothRotationTime, dt);
			if (this.IsCameraMovementEnabled()) {
				this.cam.transform.rotation = v;
			}
			
			// Rotation smoothing ends within 0.01 degrees of the target, unless a source transform
			// is being tracked.
			if (this.specialCameraTransform == null && Mathf.Abs(Quaternion.Angle(this.smoothRotation.Value, this.smoothRotation.Target)) < 0.01f) {
				this.smoothRotation = null;
			}
		}
		
		if (this.smoothFov != null) {

			float v = this.smoothFov.Update(this.smoothFovTime, dt);
			if (this.IsCameraMovementEnabled()) {
				this.cam.fieldOfView = v;
			}
			
			if (Mathf.Abs(this.smoothFov.Value - this.smoothFov.Target) < 0.01f) {
				this.smoothFov = null;
			}
		}
		
		this.UpdateShake(dt);
		
		// The drift only runs when the camera is otherwise idle, so it never fights a smoother or
		// a shake.
		if (this.smoothFov == null && this.smoothRotation == null && this.smoothPosition == null && !this.IsShaking()) {
			this.UpdateNoise(Time.unscaledDeltaTime);
		}
	}
	
	/// <summary>
	/// On the first call it records the current position as the centre. Every second (half the
	/// 2-second duration) it picks a new target within ±0.5 units along the default pose's right
	/// and up axes, eases toward it, and aims at defaultLookAtPosition. For example, random values
	/// of 0.75 and 0.25 give +0.25 right and −0.25 up.
	/// </summary>
	private void UpdateNoise(float dt)
	{
		if (!noiseStarted) {
			noiseStartingPosition = cam.transform.position;
			noiseSmoothPosition = new SmoothVector3(noiseStartingPosition);
			noiseSmoothPositionChangeTime = 0f;
			noiseStarted = true;
		}
		
		float noiseSmoothPositionChangeDuration = 2f;
		float intensity = 0.5f;
		
		noiseSmoothPositionChangeTime -= dt;
		if (noiseSmoothPositionChangeTime < 0f) {
			noiseSmoothPosition.Target = noiseStartingPosition + 
				(defaultRotation * Vector3.right) * intensity * ((UnityEngine.Random.value - 0.5f) * 2f) +
				(defaultRotation * Vector3.up) * intensity * ((UnityEngine.Random.value - 0.5f) * 2f);
			noiseSmoothPositionChangeTime = noiseSmoothPositionChangeDuration * 0.5f;
		}
		
		Vector3 v = noiseSmoothPosition.Update(noiseSmoothPositionChangeDuration, dt);
		
		if (this.IsCameraMovementEnabled()) {
			this.cam.transform.position = v;
			cam.transform.LookAt(defaultLookAtPosition, Vector3.up);
		}
	}
	
	private void StopNoise()
	{
		noiseStarted = false;
	}
	
	/// <summary>
	/// The single intensity value serves as both duration and force.
	/// </summary>
	public void Shake(float intensity)
	{
		this.Shake(intensity, intensity, false);
	}

	public void Shake(float duration, float force, bool inverted)
	{	
		if (GameSettings.Instance.disableShake) {
			return;
		}

		// A new shake is ignored while the current one is still within its duration. Once the
		// duration has passed, a new one can start even while the previous one is still settling.
		if (this.shakeTime >= this.shakeDuration) {
			
			this.shakeDuration = duration;
			this.shakeForce = force;
			
			this.shakeTime = 0;	
			this.shakeOffset = Vector3.zero;
			this.shakeVelocity = Vector3.zero;
			
			this.shakeInverted = inverted;
			// A normal shake gets twice its duration, so that the offset can damp back to zero
			// after the force has reached 0.
			this.shakeSmoothTime = this.shakeInverted ? this.shakeDuration : this.shakeDuration * 2;
			
			// This guarantees a position smoother exists, so the base position is rewritten each
			// frame beneath the shake offset.
			if (this.smoothPosition == null) {
				this.smoothPosition = new SmoothVector3(this.transform.position);
				this.smoothPositionTime = 0.5f;
			}
			
			this.StopNoise();
		}
	}
	
	protected bool IsShaking()
	{
		return this.shakeTime < this.shakeSmoothTime;
	}

	protected void UpdateShake(float dt)
	{
		if (this.IsShaking()) {
			this.shakeTime += dt;
			
			// A normal shake fades from force to 0 over the duration, and an inverted shake ramps
			// from 0 up to force. For example, with duration 0.5 and force 0.2, a normal shake at
			// shakeTime 0.25 gives a factor of 0.1.
			float factor = this.shakeInverted ? Mathf.Lerp(0, this.shakeForce, this.shakeTime / this.shakeDuration) : Mathf.Lerp(this.shakeForce, 0f, this.shakeTime / this.shakeDuration);
			
			// Damps toward a random point on the unit sphere scaled by the factor. Only x and y
			// are applied, along the camera's right and up axes.
			this.shakeOffset = Vector3.SmoothDamp(this.shakeOffset, UnityEngine.Random.onUnitSphere * factor, ref this.shakeVelocity, 0.04f, float.PositiveInfinity, dt);
			
			if (this.IsCameraMovementEnabled()) {
				this.cam.transform.position += this.cam.transform.right * this.shakeOffset.x + this.cam.transform.up * this.shakeOffset.y;
			}
		}
	}
	
	protected bool IsCameraMovementEnabled()
	{
		// Movement is blocked only inside the editor, and only while editorDontMove is set.
		return !Application.isEditor || !this.editorDontMove;
	}	
}
