/*
 * Holds a map's camera setup as scene references: default and boss poses with look-at points, plus
 * animated cameras for the boss intro and ending. Awake disables the pose cameras so that only
 * their transform and FOV matter, and logs an error when the default camera is missing.
 */
using UnityEngine;

public class MapCameraInfo : MonoBehaviour
{
	public Camera defaultCamera;
	public Transform defaultCameraLookAtCenter;
	public Camera bossCamera;
	public Transform bossCameraLookAtCenter;
	public AnimatedCamera introBossCamera;
	public AnimatedCamera endBossCamera;
	
	public void Awake()
	{
		if (!this.defaultCamera) {
			Debug.LogError("Missing default camera configuration", this);
		}
		else {
			this.defaultCamera.enabled = false;
		}
		
		if (this.bossCamera) {
			this.bossCamera.enabled = false;
		}
	}
	
	/// <summary>
	/// Builds a bare instance with every reference null, to be used when a map supplies no setup.
	/// </summary>
	public static MapCameraInfo CreateDefault()
	{
		GameObject gameObject = new GameObject("MapCameraInfo");
		
		MapCameraInfo mapCameraInfo = gameObject.AddComponent<MapCameraInfo>();
		
		return mapCameraInfo;
	}
}
