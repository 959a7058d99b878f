// Stand-in for the Unity engine's PlayerPrefs: kept in the JSON file Engine.PrefsPath names.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Ints and strings by key, 0 or "" when missing, written to the file on every change so the
    /// next launch sees them.
    /// </summary>
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;

        private static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(Engine.PrefsPath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(Engine.PrefsPath)) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key)
        {
            return Data.Ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static string GetString(string key)
        {
            return Data.Strings.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetInt(string key, int value)
        {
            Data.Strings.Remove(key);
            Data.Ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Data.Ints.Remove(key);
            Data.Strings[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Data.Ints.Remove(key);
            Data.Strings.Remove(key);
            Save();
        }

        /// <summary>
        /// Private here and run on every change; Unity writes on quit or on a public Save call.
        /// </summary>
        private static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsPath)));
            File.WriteAllText(Engine.PrefsPath, JsonSerializer.Serialize(store));
        }

        internal static void Forget()
        {
            store = null;
        }
    }
}
