// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in memory and written to playerprefs.json under persistentDataPath on Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store store;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
		}

		/// <summary>Loaded from the file on first use (after start, or after FrameDriver.Reset).</summary>
		private static Store Values
		{
			get
			{
				if (store == null)
				{
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				}
				return store;
			}
		}

		public static void SetInt(string key, int value)
		{
			DeleteKey(key);
			Values.Ints[key] = value;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.Ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			DeleteKey(key);
			Values.Floats[key] = value;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.Floats.TryGetValue(key, out float value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			DeleteKey(key);
			Values.Strings[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.Strings.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void DeleteKey(string key)
		{
			Values.Ints.Remove(key);
			Values.Floats.Remove(key);
			Values.Strings.Remove(key);
		}

		/// <summary>
		/// Unity also saves on application quit; this stub writes the file only when Save is
		/// called.
		/// </summary>
		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		/// <summary>
		/// Not part of Unity: drops the in-memory values, so changes made since the last Save are
		/// lost and the next read loads the file again.
		/// </summary>
		internal static void ClearMemory()
		{
			store = null;
		}
	}
}
