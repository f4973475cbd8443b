/// <summary>
/// A float that follows its Target like a critically damped spring (the rule of Mathf.SmoothDamp):
/// each Update moves Value about smoothTime seconds' worth of the way.
/// </summary>
public class SmoothFloat
{
	private float velocity;

	public SmoothFloat(float value)
	{
		Value = value;
		Target = value;
	}

	public float Value { get; private set; }

	public float Target { get; set; }

	public float Update(float smoothTime, float deltaTime)
	{
		if (deltaTime <= 0f)
		{
			return Value;
		}
		float omega = 2f / System.Math.Max(0.0001f, smoothTime);
		float x = omega * deltaTime;
		float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
		float change = Value - Target;
		float temp = (velocity + omega * change) * deltaTime;
		velocity = (velocity - omega * temp) * exp;
		float output = Target + (change + temp) * exp;
		// Never overshoots the target.
		if ((Target - Value > 0f) == (output > Target))
		{
			output = Target;
			velocity = 0f;
		}
		Value = output;
		return Value;
	}
}
