/// <summary>
/// The squad shown as a grid.
/// </summary>
public class GridTeamPopup : GUI3DPopup
{
	public static void Show()
	{
		GUI3DPopupManager.Instance.ShowPopup("GridTeamPopup");
	}
}
