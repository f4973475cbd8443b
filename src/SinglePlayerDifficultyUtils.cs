/*
 * Counts the enum's members at each read, so a new difficulty is counted without further changes.
 */
using System;

public static class SinglePlayerDifficultyUtils
{
	public static int NumDifficulties
	{
		get { return Enum.GetValues(typeof(SinglePlayerDifficulty)).Length; }
	}
}
