using System;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
using UnityEditor.Callbacks;
#endif

using UnityEngine;

using Helpshift;

#if UNITY_IPHONE
using System.Runtime.InteropServices;
#endif

public class HelpshiftSDK : MonoBehaviorSingleton<HelpshiftSDK>
{
	private HelpshiftSdk help;
	
	private int notificationsCount;

    public int NotificationsCount
    {
        get
        {
            return notificationsCount;
        }
    }

    protected override void Initialize()
    {
		if (Application.isEditor)
		{
			Debug.LogWarning("Helpshift not used in the editor");
			return;
		}

        help = HelpshiftSdk.getInstance();
        HelpshiftConfig hsConfig = HelpshiftConfig.Instance;
        Dictionary<string, object> installConfig = hsConfig.getInstallConfig();
        installConfig.Remove("__hs__apiKey");
        installConfig.Remove("__hs__domainName");
        installConfig.Remove("__hs__appId");
        installConfig.Remove("unityGameObject");
        installConfig.Add("unityGameObject", gameObject.name); //for background process update listener(notification-count) and user-data file update listener 
        help.install(GetApiKey(), GetDomainName(), GetAppId(), installConfig);
        help.registerDelegates();

        notificationsCount = help.getNotificationCount(false);
    }

    private string GetApiKey()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return "YOUR_HELPSHIFT_API_KEY";
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "YOUR_HELPSHIFT_API_KEY";
        }
        return string.Empty;
    }

    private string GetDomainName()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return "telvenia.helpshift.com";
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "telvenia.helpshift.com";
        }
        return string.Empty;
    }

    private string GetAppId()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return "YOUR_HELPSHIFT_ANDROID_APP_ID";
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "YOUR_HELPSHIFT_IOS_APP_ID";
        }
        return string.Empty;
    }

    public void UpdateUserIdentifier()
    {
        if (Application.isEditor) return;
        help.setUserIdentifier(GameData.Instance.PlayerData.PlayerId);
    }

    public void UpdateMetadata()
    {
        Dictionary<string, object> metadata = new Dictionary<string, object>();

        metadata.Add("user-level", GameData.Instance.PlayerData.Level);
        metadata.Add("user-country-code", GameData.Instance.CountryCode);
        metadata.Add("user-battles-count", GameData.Instance.PlayerData.Stats.MatchesPlayed);
        metadata.Add("user-creation-date", DateUtil.ConvertToDateTime(GameData.Instance.PlayerData.CreationTime).ToString("yyyy-MM-dd HH:mm:ss zzz"));
        metadata.Add("user-sessions-count", GameData.Instance.PlayerData.NumberOfSessions);
        metadata.Add("user-iap-total-dollars", (GameData.Instance.PlayerData.TotalIapAmountDollarsBase100 / 100f).ToString("F2"));
        metadata.Add("hs-tags", new string[] { });

		if (Application.isEditor)
		{
			return;
		}
		
        help.updateMetaData(metadata);
    }

    public void ShowFAQs()
    {
		if (Application.isEditor)
		{
			Debug.LogWarning("Helpshift not used in the editor");
			return;
		}
		
		help.showFAQs();
    }
    public void ShowContactSupport()
    {
		if (Application.isEditor)
		{
			Debug.LogWarning("Helpshift not used in the editor");
			return;
		}
		
		help.showConversation();
    }
    public void UpdateNotificationsCount()
    {
		if (Application.isEditor)
		{
			Debug.LogWarning("Helpshift not used in the editor");
			return;
		}
		
        help.getNotificationCount(true);
    }

    public void didReceiveNotificationCount(string count)
    {
        Debug.Log("Notification async count : " + count);
        try
        {
            notificationsCount = Convert.ToInt32(count);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    public void didReceiveInAppNotificationCount(string count)
    {
        Debug.Log("In-app Notification count : " + count);
        try
        {
            notificationsCount = Convert.ToInt32(count);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

}
