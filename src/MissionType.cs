/// <summary>
/// Kinds of mission, from daily missions to achievements.
/// </summary>
public enum MissionType
{
	Daily,
	Normal,
	NormalAbsolute,
	Achievement
}
