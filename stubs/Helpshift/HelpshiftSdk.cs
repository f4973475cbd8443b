// Stand-in for the Helpshift support plug-in: records what the game installs, sends and asks to show
// (AppId, InstallConfig, UserIdentifier, LastMetadata, LastShownScreen) and answers notification counts
// with the unread count the host sets (NotificationCount).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Helpshift
{
	public class HelpshiftSdk
	{
		private static HelpshiftSdk instance;

		/// <summary>Unread support messages; set by the host.</summary>
		public int NotificationCount;

		public string AppId;
		public Dictionary<string, object> InstallConfig;
		public string UserIdentifier;
		public Dictionary<string, object> LastMetadata;

		/// <summary>"FAQs" or "Conversation" after a screen was shown.</summary>
		public string LastShownScreen;

		public static HelpshiftSdk getInstance()
		{
			return instance ?? (instance = new HelpshiftSdk());
		}

		public void install(string apiKey, string domainName, string appId, Dictionary<string, object> config)
		{
			AppId = appId;
			InstallConfig = config;
		}

		public void registerDelegates()
		{
		}

		/// <summary>
		/// Asked synchronously it returns the count; asked asynchronously it returns -1 and sends the count as
		/// text to didReceiveNotificationCount on the behaviours of the object named "unityGameObject" at install.
		/// </summary>
		public int getNotificationCount(bool isAsync)
		{
			if (!isAsync)
			{
				return NotificationCount;
			}
			object target;
			if (InstallConfig != null && InstallConfig.TryGetValue("unityGameObject", out target))
			{
				foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>(false))
				{
					MethodInfo method = behaviour.GetType().GetMethod("didReceiveNotificationCount", new[] { typeof(string) });
					if (behaviour.gameObject.name == (string)target && method != null)
					{
						method.Invoke(behaviour, new object[] { NotificationCount.ToString() });
					}
				}
			}
			return -1;
		}

		public void setUserIdentifier(string userIdentifier)
		{
			UserIdentifier = userIdentifier;
		}

		public void updateMetaData(Dictionary<string, object> metadata)
		{
			LastMetadata = metadata;
		}

		public void showFAQs()
		{
			LastShownScreen = "FAQs";
		}

		public void showConversation()
		{
			LastShownScreen = "Conversation";
		}
	}
}
