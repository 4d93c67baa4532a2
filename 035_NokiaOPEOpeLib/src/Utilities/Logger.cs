/*
 * Holds one lazily created shared Logger reached through GetInstance, and a static IsEnabled
 * switch that the static constructor turns on.
 */
using System.Text;

namespace Nokia.OPE.OpeLib.Utilities
{
	public class Logger
	{
		static Logger()
		{
			IsEnabled = true;
		}

		public static bool IsEnabled { get; set; }

		public StringBuilder Entry { get; set; }

		private static Logger Instance { get; set; }

		public static Logger GetInstance()
		{
			return Instance ?? (Instance = new Logger());
		}

		public void AddEntry(string text, string pathInfo)
		{
		}

		public void PostLogs(string username)
		{
		}
	}
}
