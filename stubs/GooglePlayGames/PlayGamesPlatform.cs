// Stand-in for the Google Play Games plug-in: the Play Games platform. Sign-in goes through UnityEngine.Social's
// local user (the engine stand-in's sign-in stand-in); player stats are whatever the host sets in Stats.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static PlayGamesPlatform instance;

		/// <summary>The stats GetPlayerStats answers with (null: Play Games has none); set by the host.</summary>
		public static PlayerStats Stats;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get { return instance ?? (instance = new PlayGamesPlatform()); }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
		}

		/// <summary>Makes Play Games the social platform; here sign-in already goes through Social.localUser.</summary>
		public static void Activate()
		{
			instance = Instance;
		}

		public void GetPlayerStats(Action<CommonStatusCodes, PlayerStats> callback)
		{
			if (!Social.localUser.authenticated)
			{
				callback(CommonStatusCodes.SignInRequired, null);
				return;
			}
			callback(CommonStatusCodes.Success, Stats);
		}

		public void SignOut()
		{
			Social.User.authenticated = false;
		}
	}
}
