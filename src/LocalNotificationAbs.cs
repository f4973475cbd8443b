using System;

/// <summary>
/// A local notification: when it fires (device local time), its texts and the data it carries.
/// </summary>
public class LocalNotificationAbs
{
	public DateTime fireDate;
	public string title;
	public string body;
	public string extraData;
}
