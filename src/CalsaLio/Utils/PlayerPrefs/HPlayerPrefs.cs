/*
 * The framework's access to UnityEngine.PlayerPrefs, adding long (stored as a string) and bool
 * (stored as 0/1) values.
 */
using System.Globalization;
using UPlayerPrefs = UnityEngine.PlayerPrefs;

namespace CalsaLio.Utils.PlayerPrefs
{
    public static class HPlayerPrefs
    {
        public static bool HasKey(string key) => UPlayerPrefs.HasKey(key);

        public static void DeleteKey(string key) => UPlayerPrefs.DeleteKey(key);

        public static void DeleteAll() => UPlayerPrefs.DeleteAll();

        public static int GetInt(string key) => UPlayerPrefs.GetInt(key, 0);

        public static void SetInt(string key, int value) => UPlayerPrefs.SetInt(key, value);

        public static long GetLong(string key)
        {
            return long.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        public static void SetLong(string key, long value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static bool GetBool(string key, bool defaultValue) => HasKey(key) ? GetInt(key) != 0 : defaultValue;

        public static void SetBool(string key, bool value) => SetInt(key, value ? 1 : 0);

        public static string GetString(string key) => GetString(key, string.Empty);

        public static string GetString(string key, string defaultValue) => UPlayerPrefs.GetString(key, defaultValue);

        public static void SetString(string key, string value) => UPlayerPrefs.SetString(key, value);
    }
}
