// Stand-in for the Google Play Games plug-in: the player's statistics as Play Games estimates them. The values
// are whatever the host sets (see PlayGamesPlatform.Stats).
namespace GooglePlayGames.BasicApi
{
	public class PlayerStats
	{
		public bool Valid { get; set; }
		public int NumberOfPurchases { get; set; }
		public float AvgSessonLength { get; set; }
		public int DaysSinceLastPlayed { get; set; }
		public int NumberOfSessions { get; set; }
		public float SessPercentile { get; set; }
		public float SpendPercentile { get; set; }
		public float SpendProbability { get; set; }
		public float ChurnProbability { get; set; }
	}
}
