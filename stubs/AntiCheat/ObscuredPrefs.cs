// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: saved values, kept in PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Values are stored in PlayerPrefs as they are, unlike Anti-Cheat Toolkit, which encrypts
    /// them.
    /// </summary>
    public static class ObscuredPrefs
    {
        public static string GetString(string key)
        {
            return PlayerPrefs.GetString(key, "");
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }
    }
}
