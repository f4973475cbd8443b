// Stand-in for the Helpshift support plug-in: its configuration asset, giving the install settings.
using System.Collections.Generic;

namespace Helpshift
{
	public class HelpshiftConfig
	{
		private static HelpshiftConfig instance;

		public static HelpshiftConfig Instance
		{
			get { return instance ?? (instance = new HelpshiftConfig()); }
		}

		public Dictionary<string, object> getInstallConfig()
		{
			return new Dictionary<string, object>();
		}
	}
}
