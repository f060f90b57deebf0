// Stand-in for UnityEngine.PlayerPrefs: kept in PlayerPrefs.json (key to value) in the working directory, written on Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FILE = "PlayerPrefs.json";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			if(values == null) values = File.Exists(FILE) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FILE)) : new Dictionary<string, string>();
			return values;
		}

		public static int GetInt(string key)
		{
			string value;
			// A key stored by SetString with text that is not a number makes int.Parse throw here;
			// Unity returns the default instead.
			return Values().TryGetValue(key, out value) ? int.Parse(value) : 0;
		}

		public static string GetString(string key)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : "";
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
		}

		public static void Save()
		{
			File.WriteAllText(FILE, JsonSerializer.Serialize(Values(), new JsonSerializerOptions { WriteIndented = true }));
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
			Save();
		}
	}
}
