/// <summary>
/// Shows one hero prize (parameters.hero); the parameters' onCloseCallback runs when
/// it closes.
/// </summary>
public class GenericHeroDataScreen : GUI3DPopup
{
	public static void Show(GenericDataScreenParameters parameters)
	{
		GUI3DPopupManager.Instance.ShowPopup("GenericHeroDataScreen", (popup, result) => parameters.onCloseCallback(), parameters);
	}
}
