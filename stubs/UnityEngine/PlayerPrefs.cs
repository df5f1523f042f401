// Stand-in for Unity's engine (UnityEngine): PlayerPrefs, kept in the file Engine.PrefsPath (lines "key<TAB>type<TAB>value").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string loadedPath;
		static Dictionary<string, KeyValuePair<string, string>> prefs; // key -> (type, value)

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value = Get(key, "int");
			int result;
			return value != null && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value = Get(key, "string");
			return value ?? defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, "string", value ?? "");
		}

		static string Get(string key, string type)
		{
			KeyValuePair<string, string> entry;
			if (!Prefs().TryGetValue(key, out entry) || entry.Key != type)
				return null;
			return entry.Value;
		}

		static void Set(string key, string type, string value)
		{
			Prefs()[key] = new KeyValuePair<string, string>(type, value);
			// Every Set rewrites the whole file at once, so values last without a call to Save.
			// Unity may keep changes in memory until Save or quit.
			Write();
		}

		static Dictionary<string, KeyValuePair<string, string>> Prefs()
		{
			string path = Engine.PrefsPath;
			if (prefs != null && path == loadedPath)
				return prefs;
			loadedPath = path;
			prefs = new Dictionary<string, KeyValuePair<string, string>>();
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					string[] parts = line.Split('\t');
					if (parts.Length == 3)
						prefs[Unescape(parts[0])] = new KeyValuePair<string, string>(parts[1], Unescape(parts[2]));
				}
			}
			return prefs;
		}

		static void Write()
		{
			if (string.IsNullOrEmpty(loadedPath))
				return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<string, string>> entry in prefs)
				sb.Append(Escape(entry.Key)).Append('\t').Append(entry.Value.Key).Append('\t').Append(Escape(entry.Value.Value)).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(loadedPath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(loadedPath, sb.ToString());
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			if (s.IndexOf('\\') < 0)
				return s;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
