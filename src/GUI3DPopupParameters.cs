/// <summary>
/// Base of the data a popup receives in OnPopupInit.
/// </summary>
public class GUI3DPopupParameters
{
}
