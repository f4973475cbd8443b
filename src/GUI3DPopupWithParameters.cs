/// <summary>
/// A popup whose parameters arrive typed, in OnGui3DInit.
/// </summary>
public class GUI3DPopupWithParameters<T> : GUI3DPopup where T : GUI3DPopupParameters
{
	protected override void OnPopupInit(GUI3DPopupParameters parameters)
	{
		OnGui3DInit((T)parameters);
	}

	protected virtual void OnGui3DInit(T parameters)
	{
	}
}
