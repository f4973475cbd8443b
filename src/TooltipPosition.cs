/// <summary>
/// The side of its button a tooltip opens on.
/// </summary>
public enum TooltipPosition
{
	Top,
	Bottom
}
