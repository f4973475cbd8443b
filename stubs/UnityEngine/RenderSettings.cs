// Stand-in for the Unity engine (UnityEngine): the scene's render settings, kept as set.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Material skybox { get; set; }
		public static Color ambientLight { get; set; }
	}
}
