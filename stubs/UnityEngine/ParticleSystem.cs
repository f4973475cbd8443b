// Stand-in for the Unity engine (UnityEngine): a particle system that only keeps whether it is playing; nothing is emitted.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		/// <summary>
		/// Length of one cycle in seconds, set by the host as the effect asset would.
		/// </summary>
		public float duration { get; set; } = 5f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}
}
