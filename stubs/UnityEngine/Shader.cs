// Stand-in for the Unity engine (UnityEngine): shaders known by name, property ids, and global shader values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		private static readonly Dictionary<int, object> globals = new Dictionary<int, object>();

		private Shader(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Every name is found: the same shader object comes back for the same name.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out Shader shader) || shader == null)
			{
				shaders[name] = shader = new Shader(name);
			}
			return shader;
		}

		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out int id))
			{
				ids[name] = id = ids.Count + 1;
			}
			return id;
		}

		public static void SetGlobalVector(int nameID, Vector4 value) { SetGlobal(nameID, value); }
		public static Vector4 GetGlobalVector(string name) { return GetGlobal<Vector4>(PropertyToID(name)); }

		private static void SetGlobal(int nameID, object value) { globals[nameID] = value; }

		private static T GetGlobal<T>(int nameID)
		{
			return globals.TryGetValue(nameID, out object value) && value is T t ? t : default(T);
		}
	}
}
