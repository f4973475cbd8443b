// Stand-in for the Unity engine (UnityEngine): legacy animation that plays its clip for clip.length seconds of game time; nothing moves.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		/// <summary>
		/// Seconds, set by the host as the clip asset would.
		/// </summary>
		public float length { get; set; }
	}

	public class Animation : Behaviour
	{
		private bool playing;
		private float endTime;

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;

		/// <summary>
		/// Playing from Play until Stop or until clip.length seconds of Time have passed.
		/// </summary>
		public bool isPlaying
		{
			get { return playing && Time.time < endTime; }
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			playing = true;
			endTime = Time.time + clip.length;
			return true;
		}

		public void Stop() { playing = false; }
	}
}
