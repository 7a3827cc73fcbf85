using System;
using System.IO;

namespace _tortaNor
{
	/// <summary>
	/// The program's own debug log: ApplicationData\dravaNo\obviRoWare\tortaNor.log. Messages are
	/// written only while the LogLevel of the global settings (user over default) is not zero.
	/// </summary>
	public static class Log
	{
		private static string fileName;
		private static bool enabled;

		public static void Init()
		{
			GlobalUserCfg userCfg = new GlobalUserCfg();
			UIntWithState logLevel = userCfg.LogLevel.State == CfgPropertyState.FromUserCfg ? userCfg.LogLevel : new GlobalDefCfg().LogLevel;
			enabled = logLevel.Value != 0;
			string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\dravaNo\\obviRoWare";
			Directory.CreateDirectory(folder);
			fileName = folder + "\\tortaNor.log";
		}

		public static void Message(string text)
		{
			// The level is read again for each message, so that switching the debug log on or off
			// counts as soon as the global settings are saved.
			Init();
			if (!enabled)
				return;
			File.AppendAllText(fileName, DateTime.Now.ToString("s") + " " + text);
		}
	}
}
