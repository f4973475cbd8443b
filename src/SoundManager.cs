using System;
using UnityEngine;

/// <summary>
/// Plays sounds without audio: it keeps the last gui sound and the current music, and times a music
/// by MusicLength seconds of unscaled time. A music with a loop id plays its main id once, reports
/// the main as finished and then loops the loop id; one without a loop stops after its main id.
/// Volumes are the ones ConfigParams keeps.
/// </summary>
public class SoundManager : MonoBehaviorSingleton<SoundManager>
{
	public const float MusicLength = 30f;

	public SndIdGame lastGuiSound = SndIdGame.SND_NONE;
	public int currentMusicId = (int)SndIdGame.SND_NONE;

	private SoundChannel musicChannel;
	private Action onMainFinished;
	private float musicTime;

	public float FxVolume
	{
		get { return ConfigParams.Instance.FxVolume; }
		set { ConfigParams.Instance.FxVolume = value; }
	}

	public float MusicVolume
	{
		get { return ConfigParams.Instance.MusicVolume; }
		set { ConfigParams.Instance.MusicVolume = value; }
	}

	public void PlayGui(SndIdGame id)
	{
		lastGuiSound = id;
	}

	public SoundChannel PlayMusic(int id)
	{
		return PlayMusic(id, (int)SndIdGame.SND_NONE, null);
	}

	/// <summary>
	/// Playing SND_NONE stops the music and gives no channel.
	/// </summary>
	public SoundChannel PlayMusic(int mainId, int loopId, Action onMainFinished)
	{
		StopMusic();
		if (mainId == (int)SndIdGame.SND_NONE)
		{
			return null;
		}
		musicChannel = new SoundChannel(mainId, loopId);
		this.onMainFinished = onMainFinished;
		currentMusicId = mainId;
		return musicChannel;
	}

	public void StopMusic()
	{
		musicChannel = null;
		onMainFinished = null;
		musicTime = 0f;
		currentMusicId = (int)SndIdGame.SND_NONE;
	}

	public bool IsPlayingMusic()
	{
		return musicChannel != null;
	}

	public void Update()
	{
		if (musicChannel == null || musicTime >= MusicLength)
		{
			return;
		}
		musicTime += Time.unscaledDeltaTime;
		if (musicTime < MusicLength)
		{
			return;
		}
		Action finished = onMainFinished;
		if (musicChannel.loopId == (int)SndIdGame.SND_NONE)
		{
			StopMusic();
		}
		else
		{
			currentMusicId = musicChannel.loopId;
		}
		if (finished != null)
		{
			finished();
		}
	}
}
