// Stand-in for Unity's PlayerPrefs: a key/value store that Save() writes to a file under
// Application.persistentDataPath and the next start (or Host.Reset) reads back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

		static PlayerPrefs() => Reload();

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		internal static void Reload()
		{
			s_Values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), raw = Unescape(parts[2]);
				switch (parts[0])
				{
					case "i": s_Values[key] = int.Parse(raw, CultureInfo.InvariantCulture); break;
					case "f": s_Values[key] = float.Parse(raw, CultureInfo.InvariantCulture); break;
					default: s_Values[key] = raw; break;
				}
			}
		}

		/// <summary>
		/// Only this call writes the file, unlike Unity, which also saves PlayerPrefs when the
		/// application quits; values set without Save are lost at the next Reload.
		/// </summary>
		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in s_Values)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string raw = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(raw)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		static void Set(string key, object value)
		{
			s_Values[key] = value;
			Host.PrefChanged?.Invoke(key, Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		public static void SetInt(string key, int value) => Set(key, value);

		public static void SetFloat(string key, float value) => Set(key, value);

		public static void SetString(string key, string value) => Set(key, value ?? "");

		public static int GetInt(string key) => GetInt(key, 0);

		public static int GetInt(string key, int defaultValue) => s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

		public static float GetFloat(string key) => GetFloat(key, 0f);

		public static float GetFloat(string key, float defaultValue) => s_Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;

		public static string GetString(string key) => GetString(key, "");

		public static string GetString(string key, string defaultValue) => s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	}
}
