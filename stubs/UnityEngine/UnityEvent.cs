// Stand-in for the Unity engine (UnityEngine.Events): events that call the listeners added at run time.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		// Run-time listeners are not serialized, so a copied object starts without them, as in Unity.
		[NonSerialized]
		private List<Delegate> listeners;

		protected void AddCall(Delegate call)
		{
			(listeners ??= new List<Delegate>()).Add(call);
		}

		/// <summary>
		/// The listeners at the time of the call: ones added or removed while it runs count from the next call.
		/// </summary>
		protected Delegate[] Calls()
		{
			return listeners != null ? listeners.ToArray() : Array.Empty<Delegate>();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddCall(call); }

		public void Invoke()
		{
			foreach (Delegate call in Calls())
			{
				((UnityAction)call)();
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate call in Calls())
			{
				((UnityAction<T0>)call)(arg0);
			}
		}
	}
}
