/*
 * Stores bool and long values through PlayerPrefs: a bool is kept as the int 1 or 0, and a long as
 * its text. Both setters write to disk at once.
 */
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static long GetLong(string key, long defaultValue)
    {
        return long.Parse(PlayerPrefs.GetString(key, defaultValue.ToString()));
    }

    public static void SetLong(string key, long value)
    {
        PlayerPrefs.SetString(key, value.ToString());
        PlayerPrefs.Save();
    }
}
