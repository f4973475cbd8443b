using System;

public static class DateUtil
{
	/// <summary>
	/// Local date and time of a moment given in seconds since 1970-01-01 UTC.
	/// </summary>
	public static DateTime ConvertToDateTime(long unixSeconds)
	{
		return DateTimeOffset.FromUnixTimeSeconds(unixSeconds).LocalDateTime;
	}

	/// <summary>
	/// Seconds as hours, minutes and seconds, e.g. 3725 gives "01:02:05"; hours are not cut at a day.
	/// </summary>
	public static string FormatTimeToHMS(int seconds)
	{
		return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
	}

	/// <summary>
	/// Seconds as their two largest units, e.g. "2d 5h", "3h 0m", "4m 10s", "9s"; nothing below zero.
	/// </summary>
	public static string FormatTimeToSmallDHMS(int seconds)
	{
		seconds = Math.Max(seconds, 0);
		int d = seconds / 86400, h = seconds / 3600 % 24, m = seconds / 60 % 60, s = seconds % 60;
		if (d > 0)
		{
			return d + "d " + h + "h";
		}
		if (h > 0)
		{
			return h + "h " + m + "m";
		}
		if (m > 0)
		{
			return m + "m " + s + "s";
		}
		return s + "s";
	}
}
