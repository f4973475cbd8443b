using UnityEngine;

/// <summary>
/// A battle map: its camera setup and the lighting the battle camera applies.
/// </summary>
public class WorldMap : MonoBehaviour
{
	public MapCameraInfo mapCameraInfo;
	public Material skybox;
	public Color ambientLight;
	public Color backgroundColor;
}
