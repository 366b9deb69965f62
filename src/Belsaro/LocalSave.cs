/*
 * Wraps Unity's PlayerPrefs in static methods so small player settings are stored on the device
 * under string keys. Each method passes its arguments through unchanged and adds no caching or
 * checks.
 */
namespace Belsaro
{
	using UnityEngine;

	public static class LocalSave
	{
		public static void DeleteAll() => PlayerPrefs.DeleteAll();

		public static void DeleteKey(string key) => PlayerPrefs.DeleteKey(key);

		public static float GetFloat(string key, float defaultValue) => PlayerPrefs.GetFloat(key, defaultValue);

		/// <summary>
		/// With no default argument, a missing key gives zero. The GetInt overload below behaves
		/// the same way.
		/// </summary>
		public static float GetFloat(string key) => PlayerPrefs.GetFloat(key);

		public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);

		public static int GetInt(string key, int defaultValue) => PlayerPrefs.GetInt(key, defaultValue);

		public static int GetInt(string key) => PlayerPrefs.GetInt(key);

		public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);

		public static string GetString(string key, string defaultValue) => PlayerPrefs.GetString(key, defaultValue);

		public static string GetString(string key) => PlayerPrefs.GetString(key);

		public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);

		public static bool HasKey(string key) => PlayerPrefs.HasKey(key);

		/// <summary>
		/// Writes pending changes to storage now instead of waiting for Unity to do so when the app
		/// quits.
		/// </summary>
		public static void Save() => PlayerPrefs.Save();
	}
}
