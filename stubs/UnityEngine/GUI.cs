// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI and Gizmos; labels are recorded, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
	}

	public static class GUI
	{
		/// <summary>The label texts drawn by OnGUI in the last frame (the host's record, not Unity API).</summary>
		public static readonly List<string> Labels = new List<string>();

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Labels.Add(text);
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}
}
