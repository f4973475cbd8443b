// Stand-in for the Unity engine (UnityEngine): Resources, reading the files copied to <output folder>/Resources, and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public byte[] bytes { get; private set; }

		public string text
		{
			get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); }
		}
	}

	public static class Resources
	{
		private static readonly string[] textExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv" };
		private static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };
		private static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		/// <summary>
		/// TextAsset from a text file; Texture2D, Texture or Sprite from an image file; GameObject: a template named after
		/// the path when a <path>.prefab file exists. Null when there is no such file, as in the engine. The same object
		/// comes back for the same path until FrameDriver.Reset.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue((path, type), out Object cached) && cached)
			{
				return cached;
			}
			Object result = Create(path, type);
			if (result != null)
			{
				loaded[(path, type)] = result;
			}
			return result;
		}

		private static Object Create(string path, Type type)
		{
			string name = Path.GetFileName(path);
			string text = Find(path, textExtensions);
			if (text != null && type.IsAssignableFrom(typeof(TextAsset)))
			{
				return new TextAsset(File.ReadAllBytes(text)) { name = name };
			}
			string image = Find(path, imageExtensions);
			if (image != null && (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Sprite) || type == typeof(Object)))
			{
				var texture = new Texture2D(4, 4) { name = name };
				texture.LoadImage(File.ReadAllBytes(image));
				return type == typeof(Sprite) ? Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f)) : texture;
			}
			if (type == typeof(GameObject) && Find(path, new[] { ".prefab" }) != null)
			{
				return new GameObject(name, true);
			}
			return null;
		}

		private static string Find(string path, string[] extensions)
		{
			string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string extension in extensions)
			{
				if (File.Exists(basePath + extension))
				{
					return basePath + extension;
				}
			}
			return null;
		}

		internal static void ClearCache()
		{
			loaded.Clear();
		}
	}
}
