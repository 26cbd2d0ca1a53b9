// Stand-in for the Unity engine's PlayerPrefs: a key/value store kept in a JSON file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        private static Store store;
        private static string loadedPath;

        private class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Current.ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Current.floats.TryGetValue(key, out float value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Current.strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        /// <summary>
        /// Each set here writes the whole JSON file at once, as do DeleteKey and DeleteAll, while
        /// Unity keeps changes in memory until Save or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Remove(key);
            Current.ints[key] = value;
            Write();
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            Current.floats[key] = value;
            Write();
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Current.strings[key] = value ?? "";
            Write();
        }

        public static bool HasKey(string key)
        {
            return Current.ints.ContainsKey(key) || Current.floats.ContainsKey(key) || Current.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Remove(key);
            Write();
        }

        public static void DeleteAll()
        {
            Store data = Current;
            data.ints.Clear();
            data.floats.Clear();
            data.strings.Clear();
            Write();
        }

        public static void Save()
        {
            Write();
        }

        // Forgets what was read, so the next access reads the file again.
        internal static void Reload()
        {
            store = null;
        }

        private static string FilePath
        {
            get { return Path.Combine(Engine.PersistentDataPath, FileName); }
        }

        private static Store Current
        {
            get
            {
                if (store != null && loadedPath == FilePath) return store;
                loadedPath = FilePath;
                store = new Store();
                if (File.Exists(loadedPath))
                {
                    try
                    {
                        store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(loadedPath)) ?? new Store();
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("PlayerPrefs: unreadable " + loadedPath + ": " + e.Message);
                    }
                }
                return store;
            }
        }

        private static void Remove(string key)
        {
            Current.ints.Remove(key);
            Current.floats.Remove(key);
            Current.strings.Remove(key);
        }

        private static void Write()
        {
            Store data = Current;
            Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
            File.WriteAllText(loadedPath, JsonConvert.SerializeObject(data, Formatting.Indented));
        }
    }
}
