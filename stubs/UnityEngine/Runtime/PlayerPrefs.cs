// Part of the Unity engine stand-in: PlayerPrefs, kept in one file (prefs.json) under persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> values;
        static string file;

        static Dictionary<string, string[]> Values
        {
            get
            {
                if (values == null || file != Path.Combine(Application.persistentDataPath, "prefs.json")) Reload();
                return values;
            }
        }

        /// <summary>Reads the prefs file of the current persistentDataPath afresh.</summary>
        internal static void Reload()
        {
            file = Path.Combine(Application.persistentDataPath, "prefs.json");
            values = File.Exists(file)
                ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file))
                : new Dictionary<string, string[]>();
        }

        static void Set(string key, string type, string value)
        {
            Values[key] = new[] { type, value };
            // This stub writes the file on every set. Unity keeps changes in memory until Save is
            // called or the application quits.
            Save();
        }
        static string Get(string key, string type) =>
            Values.TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null;

        public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "string", value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, "int") is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, "float") is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, "string") ?? defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(Values));

        /// <summary>Every key with its value, as the player's `prefs` command prints them.</summary>
        public static string Describe() =>
            string.Join("\n", Values.OrderBy(p => p.Key, System.StringComparer.Ordinal).Select(p => p.Key + " = " + p.Value[1]));
    }
}
