/// <summary>
/// The channel a music plays on. There is no audio: it keeps the music ids and the last fade asked of
/// it.
/// </summary>
public class SoundChannel
{
	public int mainId;
	public int loopId;
	public bool fadingOut;
	public float fadeDuration;

	public SoundChannel(int mainId, int loopId)
	{
		this.mainId = mainId;
		this.loopId = loopId;
	}

	public void FadeIn(float duration)
	{
		fadingOut = false;
		fadeDuration = duration;
	}

	public void FadeOut(float duration)
	{
		fadingOut = true;
		fadeDuration = duration;
	}
}
