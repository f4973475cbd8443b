/// <summary>
/// Counts time given through Update up to a duration. As a bool it tells whether the timer exists.
/// </summary>
public class CounterTimer
{
	private float duration;
	private float elapsed;

	public CounterTimer(float duration)
	{
		this.duration = duration;
	}

	public bool Finished
	{
		get { return elapsed >= duration; }
	}

	/// <summary>
	/// Elapsed part of the duration from 0 to 1; a zero-length timer is always at 1.
	/// </summary>
	public float NormalizedTime
	{
		get { return duration <= 0f ? 1f : System.Math.Min(elapsed / duration, 1f); }
	}

	public void Update(float deltaTime)
	{
		elapsed += deltaTime;
	}

	public void Reset()
	{
		elapsed = 0f;
	}

	public static implicit operator bool(CounterTimer timer)
	{
		return timer != null;
	}
}
