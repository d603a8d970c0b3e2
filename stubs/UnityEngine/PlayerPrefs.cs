// Stand-in for UnityEngine.PlayerPrefs: kept in a file in the data folder (GAME_DATA_DIR).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> _dic = new Dictionary<string, object>();
		static string _strLoaded;

		/// <summary>
		/// Prefs live in one text file in the data folder, where Unity uses the platform's own
		/// store, such as the registry on Windows or shared preferences on Android.
		/// </summary>
		static string FilePath { get { return Path.Combine(Application.DataDir, "playerprefs.txt"); } }

		// Lines of "type<TAB>key<TAB>value", key and value escaped.
		static Dictionary<string, object> Prefs()
		{
			string strFile = FilePath;
			if (strFile == _strLoaded) return _dic;
			_dic.Clear();
			_strLoaded = strFile;
			if (!File.Exists(strFile)) return _dic;
			foreach (string line in File.ReadAllLines(strFile, Encoding.UTF8))
			{
				string[] a = line.Split('\t');
				if (a.Length != 3) continue;
				string k = Unescape(a[1]), v = Unescape(a[2]);
				if (a[0] == "i") _dic[k] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (a[0] == "f") _dic[k] = float.Parse(v, CultureInfo.InvariantCulture);
				else _dic[k] = v;
			}
			return _dic;
		}

		static void Write()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in _dic)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length)
				{
					sb.Append(s[i]);
					continue;
				}
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		static void Set(string key, object value)
		{
			Prefs()[key] = value;
			// Every Set and DeleteKey rewrites the whole file at once, unlike Unity, which holds
			// changes in memory until PlayerPrefs.Save or quit.
			Write();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			object o;
			return Prefs().TryGetValue(key, out o) && o is int ? (int)o : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static float GetFloat(string key, float defaultValue)
		{
			object o;
			return Prefs().TryGetValue(key, out o) && o is float ? (float)o : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			object o;
			return Prefs().TryGetValue(key, out o) && o is string ? (string)o : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static void DeleteKey(string key)
		{
			if (Prefs().Remove(key)) Write();
		}

		internal static void Clear() { _strLoaded = null; }
	}
}
