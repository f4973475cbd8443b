/// <summary>
/// Build settings: which kind of build this is (Dev, as in the editor, unless set).
/// </summary>
public class BlackLordInfo : MonoBehaviorSingleton<BlackLordInfo>
{
	public enum BuildTypeSelector
	{
		Dev,
		QA,
		Sandbox,
		Production
	}

	public BuildTypeSelector buildType = BuildTypeSelector.Dev;

	public BuildTypeSelector GetBuildTypeSelector()
	{
		return buildType;
	}
}
