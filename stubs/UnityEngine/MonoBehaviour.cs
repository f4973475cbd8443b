// Stand-in for the Unity engine (UnityEngine): MonoBehaviour with coroutines, and the yield instructions they wait on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine now up to its first yield, then from FrameDriver.RunFrame after Update. As in Unity it cannot
		/// start on an inactive object, and it stops when the object is deactivated or destroyed.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(this, routine);
			Coroutine.Running.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> Running = new List<Coroutine>();

		internal readonly MonoBehaviour owner;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private float resumeTime;
		private WWW waitWww;
		private Coroutine waitCoroutine;
		internal bool done;
		internal readonly int startFrame = Time.frameCount;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			Running.Remove(this);
		}

		/// <summary>
		/// Resumes the routine if what it waits on is over: null waits one frame, WaitForSeconds game time, WWW until done,
		/// Coroutine until finished; a nested IEnumerator runs at once in the same frame and the caller resumes when it ends.
		/// </summary>
		internal void Step()
		{
			if (done || Time.time < resumeTime || (waitWww != null && !waitWww.isDone) || (waitCoroutine != null && !waitCoroutine.done))
			{
				return;
			}
			waitWww = null;
			waitCoroutine = null;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (System.Exception e)
				{
					FrameDriver.Report(e);
					Stop();
					return;
				}
				if (done)
				{
					return;
				}
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						Stop();
						return;
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				if (current is WaitForSeconds wait)
				{
					resumeTime = Time.time + wait.seconds;
				}
				else if (current is WWW www)
				{
					waitWww = www;
				}
				else if (current is Coroutine other)
				{
					waitCoroutine = other;
				}
				return;
			}
		}
	}
}
