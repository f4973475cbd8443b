/// <summary>
/// Whether a notification request accepts the notification or rejects it.
/// </summary>
public enum PlayerNotificationRequestType
{
	ACCEPT,
	REJECT
}
