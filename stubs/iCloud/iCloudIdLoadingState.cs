// Stand-in for the iCloud id plug-in: the loading state its binding reports as an integer.
public enum iCloudIdLoadingState
{
	None,
	Loading,
	Finished
}
