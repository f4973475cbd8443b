/// <summary>
/// Shows one rune prize (parameters.rune); the parameters' onCloseCallback runs when
/// it closes.
/// </summary>
public class GenericRuneDataScreen : GUI3DPopup
{
	public static void Show(GenericDataScreenParameters parameters)
	{
		GUI3DPopupManager.Instance.ShowPopup("GenericRuneDataScreen", (popup, result) => parameters.onCloseCallback(), parameters);
	}
}
