// Stand-in for the Unity engine (UnityEngine): a camera that keeps the settings made on it; nothing is drawn.
namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		Depth = 3,
		Nothing = 4
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		/// <summary>
		/// One bit per layer; -1 (every layer) by default.
		/// </summary>
		public int cullingMask { get; set; } = -1;
	}
}
