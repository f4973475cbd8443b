// Stand-in for the Unity engine (UnityEngine): a renderer holding its materials; nothing is drawn.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] shared = new Material[0];
		private bool instanced;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { sharedMaterials = new[] { value }; }
		}

		/// <summary>
		/// A copy of the array holding the shared materials themselves, so editing one changes every renderer using it.
		/// </summary>
		public Material[] sharedMaterials
		{
			get { return (Material[])shared.Clone(); }
			set
			{
				shared = value != null ? (Material[])value.Clone() : new Material[0];
				instanced = false;
			}
		}

		/// <summary>
		/// As in Unity, the first read copies the shared materials into this renderer's own instances (a renderer
		/// without any gets a blank one), so later changes touch this renderer only.
		/// </summary>
		public Material material
		{
			get { return materials[0]; }
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					shared = shared.Length == 0 ? new[] { new Material(Shader.Find("Standard")) }
						: Array.ConvertAll(shared, m => m != null ? new Material(m) { name = m.name + " (Instance)" } : null);
					instanced = true;
				}
				return (Material[])shared.Clone();
			}
			set { sharedMaterials = value; }
		}
	}
}
