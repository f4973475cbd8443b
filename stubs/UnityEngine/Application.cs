// Stand-in for the Unity engine (UnityEngine): Application, whose platform and paths the host sets, and what the game asks of it.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		private static readonly string defaultDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxEditor;
		public static bool isEditor { get; set; } = true;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		private static string dataPath = defaultDataPath;

		/// <summary>A folder under the temp dir, the same for every run by default (as the app's own folder); created when read.</summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		/// <summary>The last URL the game asked to open (the host's record, not Unity API).</summary>
		public static string LastOpenedURL { get; set; }

		/// <summary>Whether the game asked to quit (the host's record, not Unity API); nothing quits.</summary>
		public static bool QuitRequested { get; set; }

		public static void OpenURL(string url)
		{
			LastOpenedURL = url;
		}

		public static void Quit()
		{
			QuitRequested = true;
		}

		internal static void Reset()
		{
			platform = RuntimePlatform.LinuxEditor;
			isEditor = true;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			dataPath = defaultDataPath;
			LastOpenedURL = null;
			QuitRequested = false;
		}
	}
}
