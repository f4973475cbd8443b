// Stand-in for the Unity engine (UnityEngine): the host's hook that lays out an object as a scene file would.
// Unity fills a behaviour's serialized fields from the scene before Awake; here each serialized field that holds a
// GameObject or a component gets a child object of its own, filled the same way, while the root is still inactive.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class SceneBuilder
	{
		/// <summary>
		/// Creates an inactive GameObject holding T with its serialized fields filled. The caller sets what a scene
		/// would set beyond that (arrays, values) and then activates it, which runs Awake and OnEnable.
		/// </summary>
		public static T Build<T>(string name = null, Transform parent = null) where T : Component
		{
			return (T)Build(typeof(T), name ?? typeof(T).Name, parent);
		}

		public static Component Build(Type type, string name, Transform parent = null)
		{
			var root = new GameObject(name);
			root.SetActive(false);
			if (parent != null)
			{
				root.transform.SetParent(parent, false);
			}
			var component = root.AddComponent(type);
			Fill(component, new List<Type> { type });
			return component;
		}

		private static void Fill(Component component, List<Type> path)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var type = component.GetType(); type != null && type.Namespace != "UnityEngine"; type = type.BaseType)
			{
				foreach (var field in type.GetFields(flags | BindingFlags.DeclaredOnly))
				{
					if (!field.IsPublic || field.Attributes.HasFlag(FieldAttributes.NotSerialized) || field.IsInitOnly || field.GetValue(component) != null)
					{
						continue;
					}
					var fieldType = field.FieldType;
					if (fieldType == typeof(GameObject))
					{
						var child = new GameObject(field.Name);
						child.transform.SetParent(component.transform, false);
						field.SetValue(component, child);
					}
					else if (typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract
						&& !fieldType.ContainsGenericParameters && !IsSingleton(fieldType) && !path.Contains(fieldType))
					{
						var child = new GameObject(field.Name);
						child.transform.SetParent(component.transform, false);
						var value = child.AddComponent(fieldType);
						field.SetValue(component, value);
						path.Add(fieldType);
						Fill(value, path);
						path.RemoveAt(path.Count - 1);
					}
				}
			}
		}

		private static bool IsSingleton(Type type)
		{
			for (; type != null; type = type.BaseType)
			{
				if (type.IsGenericType && type.GetGenericTypeDefinition().Name.StartsWith("MonoBehaviorSingleton"))
				{
					return true;
				}
			}
			return false;
		}
	}
}
