// Stand-in for UnityEngine.PlayerPrefs (Unity engine): an in-memory dictionary the host can load/save as JSON.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> data = new Dictionary<string, object>();
        private static string file;

        public static void SetInt(string key, int value) => data[key] = value;
        public static void SetFloat(string key, float value) => data[key] = value;
        public static void SetString(string key, string value) => data[key] = value ?? "";
        public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) =>
            data.TryGetValue(key, out object v) ? v is float f ? f : v is int i ? i : defaultValue : defaultValue;

        public static bool HasKey(string key) => data.ContainsKey(key);
        public static void DeleteKey(string key) => data.Remove(key);
        public static void DeleteAll() => data.Clear();
        /// <summary>
        /// Writes only after Load has named a file, so until then the prefs live in memory alone,
        /// unlike Unity, which saves them to the platform's persistent storage.
        /// </summary>
        public static void Save() { if (file != null) SaveTo(file); }

        // host: read prefs from a JSON file (missing file = empty) and make Save() write there
        public static void Load(string path)
        {
            file = path;
            data.Clear();
            if (!File.Exists(path)) return;
            foreach (var p in JObject.Parse(File.ReadAllText(path)).Properties())
                data[p.Name] = p.Value.Type switch
                {
                    JTokenType.Integer => (object)(int)p.Value,
                    JTokenType.Float => (float)p.Value,
                    _ => (string)p.Value
                };
        }

        public static void SaveTo(string path) => File.WriteAllText(path, JsonConvert.SerializeObject(data, Formatting.Indented));

        internal static void Clear() { data.Clear(); file = null; }
    }
}
