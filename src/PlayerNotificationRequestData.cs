/// <summary>
/// Asks to accept or reject one notification, given by its Id.
/// </summary>
public class PlayerNotificationRequestData
{
	public string NotificationId;
	public PlayerNotificationRequestType ProcessMode;
}
