// Stand-ins for UnityEngine.Application and Debug: Unity cannot run here.
using System;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		English,
		Japanese,
		Korean
	}

	public static class Application
	{
		// The device language, from the LANG variable.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				if(lang.StartsWith("ja")) return SystemLanguage.Japanese;
				if(lang.StartsWith("ko")) return SystemLanguage.Korean;
				return SystemLanguage.English;
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open url: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
