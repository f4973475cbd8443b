// Stand-in for the Google Play Games plug-in: the status a Play Games call answers with.
namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
		Success = 0,
		SignInRequired = 4
	}
}
