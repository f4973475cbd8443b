/// <summary>
/// A started mission: in progress until claimed, claimable once Progress reaches the mission's Goal.
/// </summary>
public class PlayerMissionData
{
	public string MissionId;
	public int Progress;
	public bool Claimed;
}
