using UnityEngine;

/// <summary>
/// A rotation that follows its Target: the four components are smoothed as SmoothFloats (towards
/// the target's sign nearest the value) and the result is normalized.
/// </summary>
public class SmoothQuaternion
{
	private SmoothFloat[] components = new SmoothFloat[4];
	private Quaternion target;

	public SmoothQuaternion(Quaternion value)
	{
		components[0] = new SmoothFloat(value.x);
		components[1] = new SmoothFloat(value.y);
		components[2] = new SmoothFloat(value.z);
		components[3] = new SmoothFloat(value.w);
		target = value;
	}

	public Quaternion Value
	{
		get
		{
			float x = components[0].Value, y = components[1].Value, z = components[2].Value, w = components[3].Value;
			float length = (float)System.Math.Sqrt(x * x + y * y + z * z + w * w);
			return length > 0f ? new Quaternion(x / length, y / length, z / length, w / length) : target;
		}
	}

	public Quaternion Target
	{
		get { return target; }
		set
		{
			target = value;
			Quaternion current = Value;
			float sign = current.x * value.x + current.y * value.y + current.z * value.z + current.w * value.w < 0f ? -1f : 1f;
			components[0].Target = sign * value.x;
			components[1].Target = sign * value.y;
			components[2].Target = sign * value.z;
			components[3].Target = sign * value.w;
		}
	}

	public Quaternion Update(float smoothTime, float deltaTime)
	{
		foreach (SmoothFloat component in components)
		{
			component.Update(smoothTime, deltaTime);
		}
		return Value;
	}
}
