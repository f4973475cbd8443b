/// <summary>
/// An event's Id, with its shop icon and shop background.
/// </summary>
public class EventData
{
	public int Id;
	public string EventShopIcon;
	public string EventShopBackground;
}
