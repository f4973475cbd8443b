/// <summary>
/// The squad expansion screen, opened over the team screen.
/// </summary>
public class BuyExpansionScreen : GUI3DScreen
{
	public const string GUI_NAME = "BuyExpansionScreen";
}
