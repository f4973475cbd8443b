// Stand-in for the Unity engine (UnityEngine): sends Unity's messages (Awake, OnEnable, Start, Update ...) to components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		/// <summary>Live components other than transforms, in creation order.</summary>
		internal static readonly List<Component> All = new List<Component>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Register(Component c)
		{
			if (!(c is Transform))
			{
				All.Add(c);
			}
		}

		internal static void Unregister(Component c)
		{
			All.Remove(c);
		}

		/// <summary>The most derived declaration of a message method with that many parameters, at any access level; null when there is none.</summary>
		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found))
			{
				return found;
			}
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(flags))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters)
					{
						found = m;
						break;
					}
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		internal static object Send(Component c, string name, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), name, args.Length);
			if (m == null)
			{
				return null;
			}
			try
			{
				return m.Invoke(c, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				FrameDriver.Report(e.InnerException ?? e);
				return null;
			}
		}

		/// <summary>Awake, then OnEnable when enabled (a component added to or woken on an active object).</summary>
		internal static void Wake(Component c)
		{
			c.awoken = true;
			Send(c, "Awake");
			if (Runs(c))
			{
				Send(c, "OnEnable");
			}
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now && !wasActive)
			{
				Activate(go);
			}
			else if (!now && wasActive)
			{
				Deactivate(go);
			}
		}

		private static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (!c.awoken)
				{
					Wake(c);
				}
				else if (c.IsEnabled)
				{
					Send(c, "OnEnable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					Activate(child.gameObject);
				}
			}
		}

		private static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!c.destroyed && c.awoken && c.IsEnabled)
				{
					Send(c, "OnDisable");
				}
				StopCoroutines(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					Deactivate(child.gameObject);
				}
			}
		}

		internal static void StopCoroutines(Component c)
		{
			foreach (Coroutine co in Coroutine.Running.ToArray())
			{
				if (co.owner == (object)c)
				{
					co.Stop();
				}
			}
		}

		internal static bool Runs(Component c)
		{
			return !c.destroyed && c.awoken && c.IsEnabled && c.gameObject.activeInHierarchy;
		}

		/// <summary>Start (a void method, or an IEnumerator run as a coroutine) once, before the first Update.</summary>
		internal static void RunStarts()
		{
			foreach (Component c in All.ToArray())
			{
				if (c.started || !Runs(c))
				{
					continue;
				}
				c.started = true;
				object result = Send(c, "Start");
				if (result is IEnumerator routine && c is MonoBehaviour mb)
				{
					mb.StartCoroutine(routine);
				}
			}
		}

		/// <summary>Sends a message to every enabled component on an active object (only started ones when asked).</summary>
		internal static void Broadcast(bool startedOnly, string name, params object[] args)
		{
			foreach (Component c in All.ToArray())
			{
				if ((c.started || !startedOnly) && Runs(c))
				{
					Send(c, name, args);
				}
			}
		}
	}
}
