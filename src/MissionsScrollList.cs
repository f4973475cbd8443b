/// <summary>
/// Scroll list binding MissionGUI rows to MissionEntry items, adding no behavior.
/// </summary>
public class MissionsScrollList : GUI3DScrollListData<MissionGUI, MissionEntry>
{
}
