// Stand-in for the Unity engine (UnityEngine): Social's local user, a sign-in stand-in whose answer the host sets.
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>The answer Authenticate gives (the host's setting, not Unity API); false by default.</summary>
		public static bool SignInSucceeds { get; set; }

		/// <summary>How many times the game opened the achievements UI (the host's record, not Unity API).</summary>
		public static int AchievementsUIShown { get; set; }

		public static LocalUser User { get; private set; } = new LocalUser();

		public static ILocalUser localUser
		{
			get { return User; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (callback != null)
			{
				callback(true);
			}
		}

		public static void ShowAchievementsUI()
		{
			AchievementsUIShown++;
		}

		internal static void Reset()
		{
			SignInSucceeds = false;
			AchievementsUIShown = 0;
			User = new LocalUser();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	/// <summary>The signed-in player; the host may set every value (e.g. authenticated = false to sign out).</summary>
	public class LocalUser : ILocalUser
	{
		public string userName { get; set; } = "Player";
		public string id { get; set; } = "player-1";
		public bool authenticated { get; set; }

		/// <summary>Answers at once with Social.SignInSucceeds, which becomes the authenticated state.</summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = Social.SignInSucceeds;
			if (callback != null)
			{
				callback(authenticated);
			}
		}
	}
}
