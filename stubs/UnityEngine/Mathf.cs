// Stand-in for the Unity engine (UnityEngine): Unity's float maths helpers.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float PI = MathF.PI;
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Sqrt(float f) { return MathF.Sqrt(f); }
		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }

		// Unity rounds halves to the even neighbour, as Math.Round does.
		public static float Round(float f) { return MathF.Round(f); }
		public static int RoundToInt(float f) { return (int)MathF.Round(f); }

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }

		/// <summary>
		/// Wraps t into [0, length): Repeat(601, 600) is 1.
		/// </summary>
		public static float Repeat(float t, float length)
		{
			return Clamp(t - MathF.Floor(t / length) * length, 0f, length);
		}

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, float.PositiveInfinity, Time.deltaTime);
		}

		/// <summary>
		/// Critically damped spring (the same approximation Unity uses); it never overshoots the target.
		/// </summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float maxChange = maxSpeed * smoothTime;
			float change = Clamp(current - target, -maxChange, maxChange);
			float originalTo = target;
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (originalTo - current > 0f == output > originalTo)
			{
				output = originalTo;
				currentVelocity = 0f;
			}
			return output;
		}

		/// <summary>
		/// 2D gradient noise from 0 to 1 (0.5 on every whole-number point), smooth in x and y.
		/// </summary>
		public static float PerlinNoise(float x, float y)
		{
			int ix = (int)MathF.Floor(x), iy = (int)MathF.Floor(y);
			float fx = x - ix, fy = y - iy;
			float u = fx * fx * fx * (fx * (fx * 6f - 15f) + 10f);
			float v = fy * fy * fy * (fy * (fy * 6f - 15f) + 10f);
			float bottom = LerpUnclamped(Gradient(ix, iy, fx, fy), Gradient(ix + 1, iy, fx - 1f, fy), u);
			float top = LerpUnclamped(Gradient(ix, iy + 1, fx, fy - 1f), Gradient(ix + 1, iy + 1, fx - 1f, fy - 1f), u);
			return Clamp01(0.5f + LerpUnclamped(bottom, top, v) * 0.70710677f);
		}

		private static float Gradient(int ix, int iy, float dx, float dy)
		{
			uint h = unchecked((uint)(ix * 374761393 + iy * 668265263));
			h = unchecked((h ^ (h >> 13)) * 1274126177u);
			h ^= h >> 16;
			float angle = (h & 0xFFFF) / 65536f * 2f * MathF.PI;
			return MathF.Cos(angle) * dx + MathF.Sin(angle) * dy;
		}
	}
}
