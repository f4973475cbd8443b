using System;

/// <summary>
/// Lists stored as separated text; empty entries are skipped, so an empty string gives an empty
/// array.
/// </summary>
public static class StringUtil
{
	public static string[] SplitStringArray(string text, char separator)
	{
		return text.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
	}

	public static int[] SplitIntArray(string text, char separator)
	{
		return Array.ConvertAll(SplitStringArray(text, separator), int.Parse);
	}

	public static string JoinIntArray(int[] values, string separator)
	{
		return string.Join(separator, values);
	}
}
