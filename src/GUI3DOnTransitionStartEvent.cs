/// <summary>
/// Sent by a GUI3DTransition when it starts an intro or outro; Target is that transition.
/// </summary>
public class GUI3DOnTransitionStartEvent
{
	public object Target { get; private set; }

	public GUI3DOnTransitionStartEvent(object target)
	{
		Target = target;
	}
}
