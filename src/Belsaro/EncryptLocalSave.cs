/*
 * PlayerPrefs with the values not kept in plain text: each value is stored as the base64 of its
 * UTF-8 text (an int as its decimal text), under the key as given.
 */
using System;
using System.Text;
using UnityEngine;

namespace Belsaro
{
    public static class EncryptLocalSave
    {
        public static string GetString(string key, string defaultValue)
        {
            if (!PlayerPrefs.HasKey(key))
                return defaultValue;
            return Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString(key)));
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.HasKey(key) ? int.Parse(GetString(key, null)) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void DeleteAll()
        {
            PlayerPrefs.DeleteAll();
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
