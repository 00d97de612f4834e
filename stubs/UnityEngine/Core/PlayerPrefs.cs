// Stand-in of the Unity engine (UnityEngine.PlayerPrefs): saved key-value pairs, kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
        }

        static Store store;
        static string loadedPath;

        public static string FilePath { get; set; } = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"))
            ? "playerprefs.json"
            : Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");

        static Store Data
        {
            get
            {
                if (store == null || loadedPath != FilePath)
                {
                    loadedPath = FilePath;
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                    store.strings ??= new Dictionary<string, string>();
                    store.ints ??= new Dictionary<string, int>();
                }
                return store;
            }
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.strings[key] = value;
            // Each set writes the whole JSON file at once, while Unity keeps changes in memory
            // until Save is called or the application quits.
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Data.strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Data.ints[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Data.strings.ContainsKey(key) || Data.ints.ContainsKey(key);
        }

        public static void Save()
        {
            string directory = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(directory);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
        }

        static void Remove(string key)
        {
            Data.strings.Remove(key);
            Data.ints.Remove(key);
        }
    }
}
