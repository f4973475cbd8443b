/// <summary>
/// Asks once per install to rate the game, through the "AppRater" popup.
/// </summary>
public class AppRaterManager : MonoBehaviorSingleton<AppRaterManager>
{
	private const string ShownKey = "AppRaterShown";

	/// <summary>
	/// True when the popup was opened now; false when it was shown before or is not in the scene.
	/// </summary>
	public bool TryToShow()
	{
		if (PlayerPrefsWrapper.GetInt(ShownKey, 0) != 0 || !GUI3DPopupManager.Instance.ShowPopup("AppRater"))
		{
			return false;
		}
		PlayerPrefsWrapper.SetInt(ShownKey, 1);
		PlayerPrefsWrapper.Save();
		return true;
	}
}
