using UnityEngine;

/// <summary>
/// Sound volumes (0 to 1, default 1), kept in PlayerPrefs; SaveSettings writes them to disk.
/// </summary>
public class ConfigParams
{
	private static ConfigParams instance;

	public static ConfigParams Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ConfigParams();
			}
			return instance;
		}
	}

	public float FxVolume
	{
		get { return PlayerPrefs.GetFloat("FxVolume", 1f); }
		set { PlayerPrefs.SetFloat("FxVolume", value); }
	}

	public float MusicVolume
	{
		get { return PlayerPrefs.GetFloat("MusicVolume", 1f); }
		set { PlayerPrefs.SetFloat("MusicVolume", value); }
	}

	public void SaveSettings()
	{
		PlayerPrefs.Save();
	}
}
