// Stand-in for the Unity engine (UnityEngine): Object.Instantiate, a deep copy of a GameObject hierarchy and its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		private static readonly Dictionary<Type, FieldInfo[]> fieldsByType = new Dictionary<Type, FieldInfo[]>();

		/// <summary>
		/// Copies the GameObject holding original (or original itself when it is neither a GameObject nor a component),
		/// then wakes the copy as AddComponent would. Returns the copy of original.
		/// </summary>
		internal static Object Clone(Object original, Transform parent, bool worldSpace)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original is GameObject g ? g : (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CopyHierarchy(source, map);
			foreach (var pair in map)
			{
				if (pair.Key is Component c && !(c is Transform))
				{
					CopyFields(c, (Component)pair.Value, map);
				}
			}
			clone.name = source.name + "(Clone)";
			Transform t = clone.transform;
			if (parent == null || worldSpace)
			{
				t.localPositionValue = source.transform.position;
				t.localRotationValue = source.transform.rotation;
			}
			if (parent != null)
			{
				t.SetParent(parent, worldSpace);
			}
			if (clone.activeInHierarchy)
			{
				Messages.ActiveChanged(clone, false);
			}
			return map[original];
		}

		private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			go.SetActiveSilently(source.activeSelf);
			map[source] = go;
			Transform from = source.transform;
			if (from is RectTransform)
			{
				go.AddComponent(typeof(RectTransform));
				CopyFields(from, go.transform, map);
			}
			go.transform.localPositionValue = from.localPositionValue;
			go.transform.localRotationValue = from.localRotationValue;
			go.transform.localScaleValue = from.localScaleValue;
			map[from] = go.transform;
			foreach (Component c in source.components)
			{
				if (!(c is Transform) && !c.destroyed)
				{
					Component copy = go.CreateComponent(c.GetType());
					if (c is Behaviour b)
					{
						((Behaviour)copy).SetEnabledSilently(b.enabled);
					}
					map[c] = copy;
				}
			}
			foreach (Transform child in from.children)
			{
				GameObject childCopy = CopyHierarchy(child.gameObject, map);
				childCopy.transform.parentTransform = go.transform;
				go.transform.children.Add(childCopy.transform);
			}
			return go;
		}

		/// <summary>
		/// The instance fields, public and private, below the engine's own bookkeeping (Object, Component, Behaviour,
		/// MonoBehaviour, Transform); [NonSerialized] ones keep the copy's own value, as in Unity.
		/// </summary>
		private static FieldInfo[] FieldsOf(Type type)
		{
			if (!fieldsByType.TryGetValue(type, out FieldInfo[] fields))
			{
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
					&& t != typeof(Transform) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsDefined(typeof(NonSerializedAttribute), false))
						{
							list.Add(f);
						}
					}
				}
				fields = list.ToArray();
				fieldsByType[type] = fields;
			}
			return fields;
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo field in FieldsOf(from.GetType()))
			{
				object value = field.GetValue(from);
				object fresh = field.GetValue(to);
				if (value is Delegate || (fresh != null && !IsCopied(value)))
				{
					continue;
				}
				field.SetValue(to, CopyValue(value, map));
			}
		}

		/// <summary>
		/// Values copied over what the copy's constructor made: plain values, engine objects, arrays and lists. Other objects
		/// (events, dictionaries ...) keep the copy's own fresh instance, or are shared when the copy has none.
		/// </summary>
		private static bool IsCopied(object value)
		{
			return value == null || value is string || value.GetType().IsValueType || value is Object || value is Array || IsList(value);
		}

		private static bool IsList(object value)
		{
			return value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>);
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
			{
				return map.TryGetValue(o, out Object copy) ? copy : o;
			}
			if (value is Array array)
			{
				var result = (Array)array.Clone();
				for (int i = 0; i < result.Length && array.Rank == 1; i++)
				{
					result.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return result;
			}
			if (value is IList list && IsList(value))
			{
				var result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					result.Add(CopyValue(item, map));
				}
				return result;
			}
			return value;
		}
	}
}
