/*
 * Settings tab whose buttons open the support SDK's contact and FAQ views or external policy
 * pages, and which shows the internal version string.
 */
using UnityEngine;

using Holoville.HOTween;
using UnityEngine.UI;

public class GameSettingsHelpTab : GameSettingsTab
{
	public Button conctactSupportButton;
	public Button faqButton;
	public Button forumsButton;
	public Button termsOfServiceButton;
	public Button privacyPolicyButton;
	public GUI3DText versionText;

	protected override void OnInit()
	{
		conctactSupportButton.onClick.AddListener(OnContactSupportButtonClick);
		faqButton.onClick.AddListener(OnFaqButtonClick);
		forumsButton.onClick.AddListener(OnForumsButtonClick);
		termsOfServiceButton.onClick.AddListener(OnTermsOfServiceButtonClick);
		privacyPolicyButton.onClick.AddListener(OnPrivacyPolicyButtonClick);

		// The version is written once at init, not on each show.
		versionText.SetTags(MonoBehaviorSingleton<VersionManager>.Instance.internalVersion);
	}

	protected override void OnShow()
	{
		// Support metadata is refreshed every time the tab opens.
		MonoBehaviorSingleton<HelpshiftSDK>.Instance.UpdateMetadata();
	}

	private void OnContactSupportButtonClick()
	{
		MonoBehaviorSingleton<HelpshiftSDK>.Instance.ShowContactSupport();
	}

	private void OnFaqButtonClick()
	{
		MonoBehaviorSingleton<HelpshiftSDK>.Instance.ShowFAQs();
	}

	private void OnForumsButtonClick()
	{}

	private void OnTermsOfServiceButtonClick()
	{
		// Opens the page in the external browser through Application.OpenURL.
		Application.OpenURL("http://www.gamestudio.example/terms_of_use.html");
	}

	private void OnPrivacyPolicyButtonClick()
	{
		Application.OpenURL("http://www.gamestudio.example/privacy.html");
	}
}
