/// <summary>
/// Result of an opponent search; battle setup reads its level.
/// </summary>
public class FindOpponentResultData
{
	public int level;
}
