// Stand-in for the anti-cheat kit's ObscuredPrefs: saved strings kept in the engine's PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        // Clears every saved key, not only the obscured ones.
        public static void DeleteAll()
        {
            PlayerPrefs.DeleteAll();
        }
    }
}
