/// <summary>
/// The loading splash screen.
/// </summary>
public class SplashScreen : GUI3DScreen
{
	public static bool IsVisible()
	{
		return MonoBehaviorSingleton<GUI3DManager>.Instance.IsActive("SplashScreen");
	}
}
