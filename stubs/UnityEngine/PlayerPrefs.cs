// Stand-in for the game engine (UnityEngine): PlayerPrefs, saved settings kept in memory; Save writes them to playerprefs.txt in the data folder, Host.Reset reads them back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.txt";
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value ?? "";
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		// One line a key: type, key and value separated by tabs, escaped.
		public static void Save()
		{
			string folder = Application.dataPath;
			// With no data folder, Save writes nothing, unlike Unity, which always persists the
			// settings.
			if (string.IsNullOrEmpty(folder)) {
				return;
			}
			StringBuilder sb = new StringBuilder();
			List<string> keys = new List<string>(values.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string key in keys) {
				object v = values[key];
				string type = v is int ? "int" : v is float ? "float" : "string";
				string text = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture)
					: v is int ? ((int)v).ToString(CultureInfo.InvariantCulture) : (string)v;
				sb.Append(type).Append('\t').Append(Escape(key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, FileName), sb.ToString());
		}

		internal static void Load(string folder)
		{
			values.Clear();
			if (string.IsNullOrEmpty(folder)) {
				return;
			}
			string file = Path.Combine(folder, FileName);
			if (!File.Exists(file)) {
				return;
			}
			foreach (string line in File.ReadAllLines(file)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) {
					continue;
				}
				string key = Unescape(parts[1]);
				string text = Unescape(parts[2]);
				if (parts[0] == "int") {
					int i;
					if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) {
						values[key] = i;
					}
				} else if (parts[0] == "float") {
					float f;
					if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) {
						values[key] = f;
					}
				} else {
					values[key] = text;
				}
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				} else {
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
