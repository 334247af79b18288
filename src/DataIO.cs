using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds values in memory; DataSave writes every held value to PlayerPrefs and saves them.
/// </summary>
public static class DataIO
{
    private static Dictionary<string, string> data = new Dictionary<string, string>();

    public static void AddStr(string key, string value)
    {
        data[key] = value;
    }

    public static void DataSave()
    {
        foreach (KeyValuePair<string, string> pair in data)
        {
            PlayerPrefs.SetString(pair.Key, pair.Value);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The held value, else the stored one, else "".
    /// </summary>
    public static string ReadDataStr(string key)
    {
        string value;
        if (data.TryGetValue(key, out value))
        {
            return value;
        }
        return PlayerPrefs.GetString(key, "");
    }
}
