// Stand-in for the iCloud id plug-in binding: loads the iCloud Drive record name. The record name and when
// loading finishes are settings of the host (RecordName, FinishLoading).
public static class iCloudIdBinding
{
	/// <summary>The record name the load answers with (null or "NULL": no iCloud account).</summary>
	public static string RecordName;

	/// <summary>When true, a load finishes at once; when false, it stays Loading until the host sets this.</summary>
	public static bool FinishLoading = true;

	private static iCloudIdLoadingState state;

	public static void LoadiCloudDriveRecordName()
	{
		state = iCloudIdLoadingState.Loading;
	}

	public static int GetLoadingState()
	{
		if (state == iCloudIdLoadingState.Loading && FinishLoading)
		{
			state = iCloudIdLoadingState.Finished;
		}
		return (int)state;
	}

	public static string GetICloudDriveRecordName()
	{
		return RecordName;
	}
}
