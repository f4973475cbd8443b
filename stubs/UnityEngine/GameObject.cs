// Stand-in for the Unity engine (UnityEngine): a GameObject with its components, activation and component lookups.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		/// <summary>Every live scene object, in creation order (asset templates are not in the scene).</summary>
		internal static readonly List<GameObject> Live = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		private bool active = true;
		/// <summary>A template loaded from a bundle or Resources: not in the scene, so never awake nor found.</summary>
		internal bool isAsset;
		private bool destroying;

		internal bool IsDestroying
		{
			get { return destroying || destroyed; }
		}

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			this.isAsset = isAsset;
			if (!isAsset)
			{
				Live.Add(this);
			}
			transform = (Transform)CreateComponent(typeof(Transform));
		}

		public Transform transform { get; internal set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// A call on a destroyed object returns here without effect in this stub, unlike Unity,
			// which throws a MissingReferenceException.
			if (active == value || destroyed)
			{
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			Messages.ActiveChanged(this, was);
		}

		internal void SetActiveSilently(bool value)
		{
			active = value;
		}

		/// <summary>Creates the component and attaches it without sending any message.</summary>
		internal Component CreateComponent(Type type)
		{
			Component.constructingFor = this;
			var c = (Component)Activator.CreateInstance(type, true);
			Component.constructingFor = null;
			c.gameObject = this;
			components.Add(c);
			Messages.Register(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(transform is RectTransform))
				{
					transform.ReplaceWith((RectTransform)CreateComponent(typeof(RectTransform)));
				}
				return transform;
			}
			foreach (RequireComponent require in componentType.GetCustomAttributes<RequireComponent>(true))
			{
				if (GetComponent(require.m_Type0) == null)
				{
					AddComponent(require.m_Type0);
				}
			}
			Component c = CreateComponent(componentType);
			if (activeInHierarchy)
			{
				Messages.Wake(c);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed)
				{
					return t;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>Finds a component by its class name, as Unity's GetComponent(string).</summary>
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (c.GetType().Name == type && !c.destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			var result = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed)
				{
					result.Add(t);
				}
			}
			return result.ToArray();
		}

		/// <summary>This object and its descendants, depth first; inactive ones only when asked for.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var result = new List<T>();
			CollectInChildren(this, includeInactive, result);
			return result.ToArray();
		}

		private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			result.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children)
			{
				CollectInChildren(child.gameObject, includeInactive, result);
			}
		}

		/// <summary>Destroys this object, its components and its children now: OnDisable, then OnDestroy.</summary>
		internal void DestroyNow()
		{
			if (destroyed || destroying)
			{
				return;
			}
			destroying = true;
			if (activeInHierarchy)
			{
				active = false;
				Messages.ActiveChanged(this, true);
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.DestroyNow();
			}
			for (int i = components.Count - 1; i >= 0; i--)
			{
				components[i].DestroyNow();
			}
			if (transform.parent != null)
			{
				transform.parent.children.Remove(transform);
			}
			destroyed = true;
			Live.Remove(this);
		}
	}
}
