// Stands in for the Unity engine: saved settings, kept in a file beside the program so that the
// next launch reads what this one saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static readonly string s_path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        private static Store s_store;

        private static Store Prefs
        {
            get
            {
                if (s_store == null)
                {
                    s_store = File.Exists(s_path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(s_path)) : new Store();
                }
                return s_store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.Ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs.Ints[key] = value;
            // Each set writes the file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits.
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Prefs.Strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Prefs.Strings[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            s_store = new Store();
            Save();
        }

        private static void Save()
        {
            File.WriteAllText(s_path, JsonSerializer.Serialize(Prefs));
        }
    }
}
