using UnityEngine;

public static class AccountServer
{
	/// <summary>
	/// The store platform the client runs on: 2 on iPhone, else 1 (Android; the editor counts as
	/// Android).
	/// </summary>
	public static int GetPlatformId()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer ? 2 : 1;
	}
}
