using UnityEngine;

/// <summary>
/// Who the player is signed in as on the device's platform, read from the platform each time: the
/// iCloud record on iPhone when iCloud is signed in, else the Game Center / Google Play user.
/// Empty strings when nobody is signed in.
/// </summary>
public class PlatformLoginData
{
	public static readonly PlatformLoginData Instance = new PlatformLoginData();

	public string GetAccountAliasId()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer && ICloudManager.Instance.Authenticated)
		{
			return ICloudManager.Instance.ICloudDriveRecordName;
		}
		return Social.localUser.authenticated ? Social.localUser.id : string.Empty;
	}

	public string GetPlatformName()
	{
		switch (Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			return "Game Center";
		case RuntimePlatform.Android:
			return "Google Play";
		default:
			return "Editor";
		}
	}

	public string GetPlatformUserName()
	{
		return Social.localUser.authenticated ? Social.localUser.userName : string.Empty;
	}

	public bool HasPlatformUserName()
	{
		return !string.IsNullOrEmpty(GetPlatformUserName());
	}
}
