/// <summary>
/// Base of the data a screen receives when a transition or ActivateGUI opens it.
/// </summary>
public class GUI3DScreenParameters
{
}
