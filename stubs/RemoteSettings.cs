// Stand-in for Unity's RemoteSettings: the server's answer is the file of key=value lines that $REMOTE_SETTINGS names.
// Where none is named or it isn't there, the server is out of reach and Updated is not raised.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class RemoteSettings
{
    public delegate void UpdatedEventHandler();
    public static event UpdatedEventHandler Updated;
    static Dictionary<string, string> values = new Dictionary<string, string>();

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
