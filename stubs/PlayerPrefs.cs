// A plain stand-in for the PreviewLabs.PlayerPrefs save plug-in, written for this project. Values
// live in memory, are loaded from PlayerPrefs.txt in Application.persistentDataPath on first use
// (and again when that folder changes) and written back by Flush, one "key=type:value" per line (type i int, l long, b bool).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> values;
		private static string values_file;

		private static string FileName
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || values_file != FileName) {
					values = new Dictionary<string, string>();
					values_file = FileName;
					if (File.Exists(FileName)) {
						foreach (string line in File.ReadAllLines(FileName)) {
							int eq = line.IndexOf('=');
							if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
					}
				}
				return values;
			}
		}

		// The stored text after "type:" if the key holds that type, else null.
		private static string Get(string key, string type)
		{
			string stored;
			if (Values.TryGetValue(key, out stored) && stored.StartsWith(type + ":")) {
				return stored.Substring(type.Length + 1);
			}
			return null;
		}

		private static void Set(string key, string type, string value)
		{
			Values[key] = type + ":" + value;
		}

		public static int GetInt(string key, int defaultValue)
		{
			string s = Get(key, "i");
			return s == null ? defaultValue : int.Parse(s, CultureInfo.InvariantCulture);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "i", value.ToString(CultureInfo.InvariantCulture));
		}

		public static long GetLong(string key, long defaultValue)
		{
			string s = Get(key, "l");
			return s == null ? defaultValue : long.Parse(s, CultureInfo.InvariantCulture);
		}

		public static void SetLong(string key, long value)
		{
			Set(key, "l", value.ToString(CultureInfo.InvariantCulture));
		}

		public static bool GetBool(string key, bool defaultValue)
		{
			string s = Get(key, "b");
			return s == null ? defaultValue : s == "1";
		}

		public static void SetBool(string key, bool value)
		{
			Set(key, "b", value ? "1" : "0");
		}

		public static void Flush()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) {
				lines.Add(kv.Key + "=" + kv.Value);
			}
			File.WriteAllLines(FileName, lines);
		}
	}
}
