/*
 * Thin wrappers over Unity's PlayerPrefs, read and written by key; each getter returns its default
 * when the key has never been set. The setters don't call PlayerPrefs.Save, so values reach disk
 * only when Unity saves them, as on a normal quit.
 */
using UnityEngine;

/// <summary>
/// The game's saved values, kept in PlayerPrefs under the keys the scripts pass.
/// </summary>
public static class PlayerData
{
    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Unlike GetInt and GetString, this getter has no optional default, so callers must pass one.
    /// </summary>
    public static float GetFloat(string key, float defaultValue)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
}
