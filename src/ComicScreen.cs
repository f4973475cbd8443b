/// <summary>
/// The intro comic. It has started once opened and finished once it is left.
/// </summary>
public class ComicScreen : GUI3DScreen
{
	public static bool HasStarted { get; private set; }

	public static bool HasFinished { get; private set; }

	protected override void OnGui3DInit()
	{
		HasStarted = true;
	}

	private void OnDisable()
	{
		HasFinished = HasStarted;
	}
}
