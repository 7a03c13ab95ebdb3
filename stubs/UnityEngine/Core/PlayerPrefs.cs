// Stand-in for Unity's PlayerPrefs (UnityEngine): ints, floats and strings kept in PlayerPrefs.json under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, object> values;

        /// <summary>
        /// Prefs live in a JSON file under persistentDataPath here, whereas Unity keeps them in
        /// platform stores such as the Windows registry.
        /// </summary>
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        /// The file has three maps, "int", "float" and "string", so each key keeps its type.
        static Dictionary<string, object> Values()
        {
            if (values is null)
            {
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    var doc = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(FilePath));
                    foreach (var section in doc)
                    {
                        foreach (var pair in section.Value)
                        {
                            values[pair.Key] = section.Key == "int" ? pair.Value.GetInt32() : section.Key == "float" ? pair.Value.GetSingle() : (object)pair.Value.GetString();
                        }
                    }
                }
            }
            return values;
        }

        internal static void Unload()
        {
            lock (gate)
            {
                values = null;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (gate)
            {
                return Values().TryGetValue(key, out object v) && v is T t ? t : defaultValue;
            }
        }

        static void Set(string key, object value)
        {
            lock (gate)
            {
                Values()[key] = value;
                // Each Set, DeleteKey and DeleteAll rewrites the whole file at once, whereas Unity
                // writes PlayerPrefs to disk only on Save or when the application quits.
                Write();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static bool HasKey(string key)
        {
            lock (gate)
            {
                return Values().ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (gate)
            {
                Values().Remove(key);
                Write();
            }
        }

        public static void DeleteAll()
        {
            lock (gate)
            {
                Values().Clear();
                Write();
            }
        }

        static void Write()
        {
            lock (gate)
            {
                var doc = new Dictionary<string, Dictionary<string, object>>
                {
                    ["int"] = Values().Where(p => p.Value is int).ToDictionary(p => p.Key, p => p.Value),
                    ["float"] = Values().Where(p => p.Value is float).ToDictionary(p => p.Key, p => p.Value),
                    ["string"] = Values().Where(p => p.Value is string).ToDictionary(p => p.Key, p => p.Value),
                };
                File.WriteAllText(FilePath, JsonSerializer.Serialize(doc));
            }
        }
    }
}
