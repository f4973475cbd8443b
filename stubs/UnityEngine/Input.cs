// Stand-in for the Unity engine (UnityEngine): Input with keys the host presses for one frame, and Screen with a settable size.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		/// <summary>
		/// The host's hook (not Unity API): the key goes down and up during the next FrameDriver.RunFrame, so GetKeyDown,
		/// GetKeyUp and anyKeyDown are true for that one frame.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			queued.Add(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return pressed.Contains(key);
		}

		public static bool anyKeyDown
		{
			get { return pressed.Count > 0; }
		}

		internal static void BeginFrame()
		{
			pressed.UnionWith(queued);
			queued.Clear();
		}

		internal static void EndFrame()
		{
			pressed.Clear();
		}

		internal static void Reset()
		{
			queued.Clear();
			pressed.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;

		internal static void Reset()
		{
			width = 1280;
		}
	}
}
