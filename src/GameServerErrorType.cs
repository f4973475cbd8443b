/// <summary>
/// Server error kinds; Restart is the only member.
/// </summary>
public enum GameServerErrorType
{
	Restart
}
