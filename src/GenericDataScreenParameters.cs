using System;

/// <summary>
/// What a generic data screen shows; onCloseCallback runs when the screen closes.
/// </summary>
public class GenericDataScreenParameters : GUI3DPopupParameters
{
	public GenericDataScreenMode mode;
	public PrizeData prize;
	public HeroData hero;
	public RuneData rune;
	public Action onCloseCallback;
}
