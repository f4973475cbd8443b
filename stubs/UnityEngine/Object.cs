// Stand-in for the Unity engine (UnityEngine): the base of every engine object, with Unity's null semantics for destroyed objects.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int lastInstanceId;
		private int instanceId = ++lastInstanceId;
		private string objectName = string.Empty;
		internal bool destroyed;

		public string name
		{
			get { return this is Component c && !ReferenceEquals(c.gameObject, null) ? c.gameObject.name : objectName; }
			set
			{
				if (this is Component c && !ReferenceEquals(c.gameObject, null))
				{
					c.gameObject.name = value;
				}
				else
				{
					objectName = value;
				}
			}
		}

		/// <summary>A field-by-field copy with its own instance id (Instantiate of an object that is not a GameObject or component).</summary>
		internal Object ShallowCopy()
		{
			var copy = (Object)MemberwiseClone();
			copy.instanceId = ++lastInstanceId;
			return copy;
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Equal to itself, and to null once destroyed (as Unity's Equals); the hash is the instance id.
		/// </summary>
		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other) || (other == null && destroyed);
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>Unity destroys at the end of the frame; until then the object is alive.</summary>
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
			{
				FrameDriver.ScheduleDestroy(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
			{
				return;
			}
			if (obj is GameObject go)
			{
				go.DestroyNow();
			}
			else if (obj is Component c)
			{
				c.DestroyNow();
			}
			else
			{
				obj.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, true);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.Clone(original, parent, false);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>(false);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Searches the scene's live GameObjects (not asset templates) and their components, in creation order.
		/// </summary>
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
		{
			var result = new List<T>();
			foreach (GameObject go in GameObject.Live.ToArray())
			{
				if (go.destroyed || (!includeInactive && !go.activeInHierarchy))
				{
					continue;
				}
				if (go is T t)
				{
					result.Add(t);
				}
				result.AddRange(go.GetComponents<T>());
			}
			return result.ToArray();
		}
	}
}
