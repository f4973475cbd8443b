/// <summary>
/// The client's version, shown in settings and sent with asset bundle requests.
/// </summary>
public class VersionManager : MonoBehaviorSingleton<VersionManager>
{
	public string internalVersion = "1.0.0";

	public static string GetClientVersion()
	{
		return Instance.internalVersion;
	}
}
