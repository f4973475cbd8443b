/// <summary>
/// A reminder the device may schedule: WillSchedule decides, then GetLocalNotification builds it.
/// </summary>
public abstract class LocalNotificatioBase
{
	public abstract bool WillSchedule();

	public abstract LocalNotificationAbs GetLocalNotification();
}
