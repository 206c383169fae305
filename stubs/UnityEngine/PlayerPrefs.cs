// Stand-in for the Unity engine (PlayerPrefs): a plain replacement written from the callers in src/.
// The values live in one file under Application.persistentDataPath, written at every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> s_Values;

		internal static void Reset() { s_Values = null; }

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		static Dictionary<string, string> Values
		{
			get {
				if (s_Values != null) { return s_Values; }
				s_Values = new Dictionary<string, string>();
				if (File.Exists(FilePath)) {
					foreach (string line in File.ReadAllLines(FilePath)) {
						int tab = line.IndexOf('\t');
						if (tab > 0) { s_Values[line.Substring(0, tab)] = line.Substring(tab + 1); }
					}
				}
				return s_Values;
			}
		}

		static void Write(string key, string value)
		{
			Values[key] = value;
			var lines = new List<string>();
			foreach (var kv in s_Values) { lines.Add(kv.Key + "\t" + kv.Value); }
			File.WriteAllLines(FilePath, lines);
		}

		/// <summary>0 when the key is not there.</summary>
		public static int GetInt(string key)
		{
			return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
		}
		public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
	}
}
