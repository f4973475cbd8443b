// Stand-in for the Unity engine (UnityEngine): Component and Behaviour, the parts attached to a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[ThreadStatic] internal static GameObject constructingFor;

		/// <summary>Awake has run (Unity sends OnDestroy only to components that woke).</summary>
		internal bool awoken;
		internal bool started;

		public Component()
		{
			gameObject = constructingFor;
		}

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		internal virtual bool IsEnabled
		{
			get { return true; }
		}

		/// <summary>Removes this component now: OnDisable if it was enabled and active, then OnDestroy if it woke.</summary>
		internal void DestroyNow()
		{
			if (destroyed)
			{
				return;
			}
			if (this is Transform && gameObject.transform == this && !gameObject.IsDestroying)
			{
				Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
				return;
			}
			if (Messages.Runs(this))
			{
				Messages.Send(this, "OnDisable");
			}
			Messages.StopCoroutines(this);
			if (awoken)
			{
				Messages.Send(this, "OnDestroy");
			}
			destroyed = true;
			gameObject.components.Remove(this);
			Messages.Unregister(this);
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				if (!destroyed && awoken && gameObject.activeInHierarchy)
				{
					Messages.Send(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return isEnabled && gameObject.activeInHierarchy; }
		}

		internal override bool IsEnabled
		{
			get { return isEnabled; }
		}

		internal void SetEnabledSilently(bool value)
		{
			isEnabled = value;
		}
	}
}
