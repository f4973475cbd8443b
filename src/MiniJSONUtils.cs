using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// Typed reads from a Hashtable made from JSON (numbers as long or double, strings, bools);
/// a missing or null key gives the default.
/// </summary>
public static class MiniJSONUtils
{
	public static string GetString(Hashtable ht, string key, string defaultValue = null)
	{
		object value = ht[key];
		if (value == null)
		{
			return defaultValue;
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	public static bool GetBool(Hashtable ht, string key, bool defaultValue = false)
	{
		object value = ht[key];
		if (value == null)
		{
			return defaultValue;
		}
		return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
	}

	public static int GetInt32(Hashtable ht, string key, int defaultValue = 0)
	{
		object value = ht[key];
		if (value == null)
		{
			return defaultValue;
		}
		return Convert.ToInt32(value, CultureInfo.InvariantCulture);
	}
}
