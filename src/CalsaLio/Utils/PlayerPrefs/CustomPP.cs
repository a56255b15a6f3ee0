/*
 * Any JsonUtility-serializable value kept in player prefs as JSON; default(T) until one is set.
 */
using UnityEngine;

namespace CalsaLio.Utils.PlayerPrefs
{
    public class CustomPP<T>
    {
        private readonly string key;

        public CustomPP(string key)
        {
            this.key = key;
        }

        public T Value
        {
            get => HPlayerPrefs.HasKey(key) ? JsonUtility.FromJson<T>(HPlayerPrefs.GetString(key)) : default;
            set => HPlayerPrefs.SetString(key, JsonUtility.ToJson(value));
        }

        public static implicit operator T(CustomPP<T> pp) => pp.Value;
    }
}
