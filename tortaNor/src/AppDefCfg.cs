using System;

namespace _tortaNor
{
	/// <summary>
	/// The shipped per-application default profile (an AppCfg file with Default="true" in the
	/// installed Cfg folder). It is only read, never saved, and its values are FromDefaultCfg.
	/// </summary>
	public class AppDefCfg : AppCfg
	{
		public AppDefCfg(CfgInfo appInfo)
		{
			string errStr = "unknown";
			try
			{
				cfgInfo = appInfo;
				xmlDocument.Load(appInfo.FileName);
				ReadFromXml(CfgPropertyState.FromDefaultCfg, ref errStr);
			}
			catch (NullReferenceException e)
			{
				Console.WriteLine("AppDefCfg: Error (" + e.Message + ") getting " + errStr + " element from " + appInfo.FileName);
			}
			catch (Exception e)
			{
				Console.WriteLine("AppDefCfg: Exception (" + e.Message + ") reading " + appInfo.FileName);
			}
		}
	}
}
