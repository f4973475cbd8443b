// Stand-in for the Unity engine (UnityEngine): asset bundles as JSON files, their manifest, Hash128 and the bundle cache.
// A bundle file: {"assets": ["name", ...], "manifest": {"bundle_name": "hash", ...}}; "manifest" only in the manifest bundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		private readonly HashSet<string> assets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		private readonly List<KeyValuePair<string, string>> manifest;
		private readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		private AssetBundle(JsonElement root)
		{
			if (root.TryGetProperty("assets", out JsonElement names))
			{
				foreach (JsonElement n in names.EnumerateArray())
				{
					assets.Add(n.GetString());
				}
			}
			if (root.TryGetProperty("manifest", out JsonElement bundles))
			{
				manifest = new List<KeyValuePair<string, string>>();
				foreach (JsonProperty p in bundles.EnumerateObject())
				{
					manifest.Add(new KeyValuePair<string, string>(p.Name, p.Value.GetString()));
				}
			}
		}

		internal static AssetBundle FromBytes(byte[] bytes)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(bytes))
				{
					return doc.RootElement.ValueKind == JsonValueKind.Object ? new AssetBundle(doc.RootElement.Clone()) : null;
				}
			}
			catch (JsonException)
			{
				Debug.LogError("The downloaded data is not an asset bundle");
				return null;
			}
		}

		public bool Contains(string name)
		{
			return assets.Contains(name);
		}

		/// <summary>
		/// GameObject: a template named after a listed asset (Instantiate makes scene copies of it);
		/// AssetBundleManifest: the manifest under "assetbundlemanifest". The same object on every call; null otherwise.
		/// </summary>
		public T LoadAsset<T>(string name) where T : Object
		{
			if (loaded.TryGetValue(name, out Object found) && found is T t && t)
			{
				return t;
			}
			Object asset = null;
			if (typeof(T) == typeof(GameObject) && assets.Contains(name))
			{
				asset = new GameObject(name, true);
			}
			else if (typeof(T) == typeof(AssetBundleManifest) && manifest != null && string.Equals(name, "assetbundlemanifest", StringComparison.OrdinalIgnoreCase))
			{
				asset = new AssetBundleManifest(manifest) { name = name };
			}
			if (asset != null)
			{
				loaded[name] = asset;
			}
			return asset as T;
		}

		/// <summary>Frees the bundle; with true the assets loaded from it are destroyed too.</summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				foreach (Object asset in loaded.Values)
				{
					DestroyImmediate(asset);
				}
			}
			loaded.Clear();
		}
	}

	public class AssetBundleManifest : Object
	{
		private readonly List<KeyValuePair<string, string>> bundles;

		internal AssetBundleManifest(List<KeyValuePair<string, string>> bundles)
		{
			this.bundles = bundles;
		}

		public string[] GetAllAssetBundles()
		{
			return bundles.ConvertAll(b => b.Key).ToArray();
		}

		public Hash128 GetAssetBundleHash(string assetBundleName)
		{
			KeyValuePair<string, string> found = bundles.Find(b => b.Key == assetBundleName);
			return found.Key == null ? default(Hash128) : Hash128.Parse(found.Value);
		}
	}

	public struct Hash128
	{
		private string value;

		/// <summary>Keeps the text as written (lower case); Unity's hashes are 32 hex digits.</summary>
		public static Hash128 Parse(string hashString)
		{
			return new Hash128 { value = hashString.Trim().ToLowerInvariant() };
		}

		public override string ToString()
		{
			return value ?? "00000000000000000000000000000000";
		}
	}

	/// <summary>The downloaded bundles, kept under persistentDataPath/AssetBundleCache/<bundle file name>/<hash>.</summary>
	public static class Caching
	{
		public static bool ready
		{
			get { return true; }
		}

		public static bool IsVersionCached(string url, Hash128 hash)
		{
			return File.Exists(PathFor(url, hash));
		}

		public static bool MarkAsUsed(string url, Hash128 hash)
		{
			string path = PathFor(url, hash);
			if (!File.Exists(path))
			{
				return false;
			}
			File.SetLastWriteTimeUtc(path, DateTime.UtcNow);
			return true;
		}

		internal static string PathFor(string url, Hash128 hash)
		{
			string file = Path.GetFileName(url.Split('?')[0]);
			return Path.Combine(Application.persistentDataPath, "AssetBundleCache", file, hash.ToString());
		}
	}
}
