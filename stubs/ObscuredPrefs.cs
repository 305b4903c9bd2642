// Replacement for CodeStage.AntiCheat's ObscuredPrefs: values are kept in memory for the run;
// nothing is obscured or decoded.
using System.Collections.Generic;

namespace CodeStage.AntiCheat.ObscuredTypes {
	public static class ObscuredPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T> (string key, T defaultValue) {
			object v;
			return values.TryGetValue(key, out v) ? (T)v : defaultValue;
		}

		public static string GetString (string key, string defaultValue) { return Get(key, defaultValue); }
		public static int GetInt (string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static bool GetBool (string key, bool defaultValue) { return Get(key, defaultValue); }

		public static void SetString (string key, string value) { values[key] = value; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void SetBool (string key, bool value) { values[key] = value; }

		/// <summary>
		/// Writes nothing in this stub; the real ObscuredPrefs.Save flushes PlayerPrefs to disk.
		/// </summary>
		public static void Save () { }
	}
}
