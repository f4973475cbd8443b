using UnityEngine;

/// <summary>
/// A Vector3 that follows its Target through Vector3.SmoothDamp.
/// </summary>
public class SmoothVector3
{
	private Vector3 velocity;

	public SmoothVector3(Vector3 value)
	{
		Value = value;
		Target = value;
	}

	public Vector3 Value { get; private set; }

	public Vector3 Target { get; set; }

	public Vector3 Update(float smoothTime, float deltaTime)
	{
		Value = Vector3.SmoothDamp(Value, Target, ref velocity, smoothTime, float.PositiveInfinity, deltaTime);
		return Value;
	}
}
