// Stand-in for the Unity engine (UnityEngine): Unity's static random numbers, drawn from System.Random.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random();

		public static float value { get { return (float)generator.NextDouble(); } }

		/// <summary>
		/// A whole number from min up to but not including max (min when the range is empty).
		/// </summary>
		public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float angle = Range(0f, 2f * Mathf.PI);
				float r = Mathf.Sqrt(1f - z * z);
				return new Vector3(r * Mathf.Cos(angle), r * Mathf.Sin(angle), z);
			}
		}
	}
}
