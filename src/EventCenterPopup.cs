using System.Collections.Generic;

/// <summary>
/// The event center popup ("EventCenter").
/// </summary>
public class EventCenterPopup : GUI3DPopup
{
	public static List<EventData> GetEventsToShow()
	{
		return GameData.Instance.ActiveEvents;
	}
}
