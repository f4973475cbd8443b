/// <summary>
/// Shows one hero prize (parameters.hero); the parameters' onCloseCallback runs when
/// it closes.
/// </summary>
public class GenericHeroDataScreen : GUI3DPopup
{
	public HeroGUI heroGUI;

	public static void Show(GenericDataScreenParameters parameters)
	{
		GUI3DPopupManager.Instance.ShowPopup("GenericHeroDataScreen", (popup, result) => parameters.onCloseCallback(), parameters);
	}

	protected override void OnPopupInit(GUI3DPopupParameters parameters)
	{
		HeroData hero = ((GenericDataScreenParameters)parameters).hero;
		heroGUI.Init(hero, null);
		messageText.SetTags(hero.AvatarId);
	}
}
