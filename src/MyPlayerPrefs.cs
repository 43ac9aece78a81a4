using System;
using UnityEngine;

/// <summary>
/// Saves an int array as one PlayerPrefs string of comma-separated values.
/// </summary>
public static class MyPlayerPrefs
{
    public static int[] GetIntArray(string key, int[] defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }
        return Array.ConvertAll(PlayerPrefs.GetString(key).Split(','), int.Parse);
    }

    public static void SetIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }
}
