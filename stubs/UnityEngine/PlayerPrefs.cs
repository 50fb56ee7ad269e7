// Stand-in for the Unity engine's PlayerPrefs, kept in a JSON file.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>Key-value store loaded lazily from FilePath; Save writes it back as JSON.</summary>
    public static class PlayerPrefs
    {
        /// <summary>Non-Unity: the JSON file the prefs live in.</summary>
        public static string FilePath = "PlayerPrefs.json";
        static Dictionary<string, object> s_Data;

        static Dictionary<string, object> Data
        {
            get
            {
                if (s_Data != null) return s_Data;
                s_Data = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (KeyValuePair<string, object> kv in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)))
                        s_Data[kv.Key] = kv.Value is long l ? (int)l : kv.Value is double d ? (float)d : kv.Value;
                return s_Data;
            }
        }

        /// <summary>Non-Unity: drops the in-memory copy so the next read loads the file again.</summary>
        public static void Reload() { s_Data = null; }

        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Data[key] = value; }
        public static void SetString(string key, string value) { Data[key] = value; }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
        }
    }
}
