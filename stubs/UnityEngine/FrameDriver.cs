// Stand-in for the Unity engine (UnityEngine): the host's hook (not Unity API) that runs frames as the engine's player loop would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class FrameDriver
	{
		private static readonly List<Object> pendingDestroys = new List<Object>();

		/// <summary>Exceptions thrown by messages and coroutines; Unity logs them and goes on, and so does this.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>
		/// One frame: advance Time, Start for new behaviours, Update, coroutines, LateUpdate, OnGUI, then the
		/// destroys asked for with Object.Destroy.
		/// </summary>
		public static void RunFrame(float deltaTime = 1f / 30f)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			Messages.RunStarts();
			Messages.Broadcast(true, "Update");
			foreach (Coroutine c in Coroutine.Running.ToArray())
			{
				if (c.startFrame != Time.frameCount)
				{
					c.Step();
				}
			}
			Messages.Broadcast(true, "LateUpdate");
			GUI.Labels.Clear();
			Messages.Broadcast(false, "OnGUI");
			while (pendingDestroys.Count > 0)
			{
				Object[] batch = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (Object target in batch)
				{
					Object.DestroyImmediate(target);
				}
			}
			Input.EndFrame();
		}

		/// <summary>
		/// Destroys every object now (OnDisable, OnDestroy), stops coroutines and puts Time, Input, Screen, Social, GUI,
		/// Application and PlayerPrefs' memory (not its file, which is read again on next use) back to their start.
		/// </summary>
		public static void Reset()
		{
			for (int round = 0; round < 10 && GameObject.Live.Count > 0; round++)
			{
				foreach (GameObject go in GameObject.Live.ToArray())
				{
					if (go.transform.parent == null)
					{
						go.DestroyNow();
					}
				}
			}
			GameObject.Live.Clear();
			Messages.All.Clear();
			Coroutine.Running.Clear();
			pendingDestroys.Clear();
			Exceptions.Clear();
			Resources.ClearCache();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Social.Reset();
			GUI.Labels.Clear();
			Application.Reset();
			PlayerPrefs.ClearMemory();
		}

		/// <summary>Sends OnApplicationPause(paused) to the active behaviours, as the player does when the app goes to the background and back.</summary>
		public static void SendApplicationPause(bool paused)
		{
			Messages.Broadcast(false, "OnApplicationPause", paused);
		}

		public static void SendApplicationFocus(bool focused)
		{
			Messages.Broadcast(false, "OnApplicationFocus", focused);
		}

		internal static void ScheduleDestroy(Object target)
		{
			pendingDestroys.Add(target);
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>Counts the frames' delta times (not the wall clock), so runs are repeatable.</summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			realtimeSinceStartup += dt;
			deltaTime = dt;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}
}
