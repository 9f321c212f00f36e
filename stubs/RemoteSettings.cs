// Stand-in for Unity's RemoteSettings server: its answer is the key=value file that $REMOTE_SETTINGS names.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class RemoteSettings
{
    public delegate void UpdatedEventHandler();
    public static event UpdatedEventHandler Updated;
    static Dictionary<string, string> values = new Dictionary<string, string>();

    /// <summary>
    /// Unlike Unity, whose fetch is asynchronous, this reads the file at once and raises Updated
    /// before returning.
    /// </summary>
    public static void ForceUpdate()
    {
        var path = System.Environment.GetEnvironmentVariable("REMOTE_SETTINGS");
        if (!File.Exists(path)) return;
        values = PlayerPrefs.Read(path);
        Updated?.Invoke();
    }

    public static bool GetBool(string key, bool defaultValue) => PlayerPrefs.Get(values, key, defaultValue);
    public static int GetInt(string key, int defaultValue) => PlayerPrefs.Get(values, key, defaultValue);
    public static float GetFloat(string key, float defaultValue) => PlayerPrefs.Get(values, key, defaultValue);
    public static string GetString(string key, string defaultValue) => PlayerPrefs.Get(values, key, defaultValue);
}
