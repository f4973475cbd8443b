/// <summary>
/// Difficulties of single-player stages: Normal and Hard.
/// </summary>
public enum SinglePlayerDifficulty
{
	Normal,
	Hard
}
