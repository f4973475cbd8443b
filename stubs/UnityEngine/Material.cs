// Stand-in for the Unity engine (UnityEngine): a material keeping its shader and the property values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<int, object> values = new Dictionary<int, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : string.Empty;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			values = new Dictionary<int, object>(source.values);
		}

		public Shader shader { get; set; }

		/// <summary>
		/// True once a value has been set for the property (there are no real shader property lists).
		/// </summary>
		public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
		public bool HasProperty(int nameID) { return values.ContainsKey(nameID); }

		public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
		public void SetColor(int nameID, Color value) { values[nameID] = value; }
		public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
		public Color GetColor(int nameID) { return Get<Color>(nameID); }

		public void SetFloat(int nameID, float value) { values[nameID] = value; }
		public float GetFloat(int nameID) { return Get<float>(nameID); }

		public void SetMatrix(string name, Matrix4x4 value) { values[Shader.PropertyToID(name)] = value; }
		public Matrix4x4 GetMatrix(string name) { return Get<Matrix4x4>(Shader.PropertyToID(name)); }

		private T Get<T>(int nameID)
		{
			return values.TryGetValue(nameID, out object value) && value is T t ? t : default(T);
		}
	}
}
