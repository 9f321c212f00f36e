// Stand-in for the Unity engine: what src/ calls, and Host, the player's part (scene, frames, invokes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Host
{
    public static Action[] scenes;
    internal static List<GameObject> objects = new();
    internal static List<(MonoBehaviour behaviour, string method, float due, float rate)> invokes = new();
    internal static float time;
    internal static int pending = -1;

    public static void Load(int scene)
    {
        objects.Clear();
        scenes[scene]();
    }

    // Takes an object and its children out of the scene: Destroy, and how the host keeps a prefab an asset.
    public static void Remove(GameObject gameObject)
    {
        objects.Remove(gameObject);
        foreach (var child in gameObject.transform.children) Remove(child.gameObject);
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        time += deltaTime;
        var live = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (var behaviour in live.Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        foreach (var behaviour in live.Where(b => objects.Contains(b.gameObject))) behaviour.Call("Update");
        foreach (var invoke in invokes.Where(i => i.due <= time).ToList())
        {
            invokes.Remove(invoke);
            if (!objects.Contains(invoke.behaviour.gameObject)) continue;
            if (invoke.rate > 0) invokes.Add((invoke.behaviour, invoke.method, invoke.due + invoke.rate, invoke.rate));
            invoke.behaviour.Call(invoke.method);
        }
        if (pending >= 0) Load(pending);
        pending = -1;
    }
}

public class Object
{
    internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Unlike Unity, only the object's own activeSelf is checked, so components under an inactive
    /// parent are still found; objects taken out by Host.Remove are never found.
    /// </summary>
    public static T[] FindObjectsOfType<T>() =>
        Host.objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();

    // References into the original point into the copy.
    public static T Instantiate<T>(T original) where T : Object
    {
        var map = new Dictionary<Object, Object>();
        // Only a GameObject can be cloned here, where Unity also clones a component; any other
        // argument fails this cast.
        var copy = Copy((GameObject)(Object)original, map);
        foreach (var o in map.Values)
            for (var type = o.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (var field in type.GetFields(Members | BindingFlags.DeclaredOnly))
                    if (field.GetValue(o) is Object value && map.TryGetValue(value, out var mapped)) field.SetValue(o, mapped);
        return (T)(Object)copy;
    }

    static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
    {
        var copy = (GameObject)original.MemberwiseClone();
        map[original] = copy;
        // The clones keep the started flag, so a behaviour whose Start already ran never gets
        // Start on its copy, unlike Unity.
        copy.components = original.components.Select(c => (Component)(map[c] = (Component)c.MemberwiseClone())).ToList();
        copy.transform = (Transform)map[original.transform];
        copy.transform.children = original.transform.children.Select(c => Copy(c.gameObject, map).transform).ToList();
        Host.objects.Add(copy);
        return copy;
    }

    /// <summary>
    /// Removes at once, where Unity destroys later in the frame, and accepts only a GameObject.
    /// </summary>
    public static void Destroy(Object obj) => Host.Remove((GameObject)obj);
}

public class GameObject : Object
{
    internal List<Component> components = new();
    public Transform transform;
    public bool activeSelf = true;

    public GameObject()
    {
        Host.objects.Add(this);
        AddComponent<Transform>();
    }

    // A RectTransform takes the place of the Transform, as in Unity.
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        if (component is Transform t)
        {
            components.Remove(transform);
            transform = t;
        }
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add((this, methodName, Host.time + time, repeatRate));

    internal void Call(string methodName) => GetType().GetMethod(methodName, Members)?.Invoke(this, null);
}

public class Transform : Component
{
    public Vector3 localPosition;
    public float scale = 1;
    public Transform parent;
    internal List<Transform> children = new();

    public Vector3 position => parent == null ? localPosition : parent.position + localPosition * parent.scale;

    public void Translate(Vector3 translation) => localPosition = localPosition + translation;

    // Keeps the local values (worldPositionStays false, the only way src/ calls it).
    public void SetParent(Transform p, bool worldPositionStays)
    {
        parent = p;
        p.children.Add(this);
    }
}

public class RectTransform : Transform { public Vector3 anchoredPosition { get => localPosition; set => localPosition = value; } }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

/// <summary>
/// Takes the first camera on an active object, with no MainCamera tag as Unity requires.
/// </summary>
public class Camera : Component { public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(); }
public static class Time { public static float deltaTime; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public class AudioClip : Object { }
public class CanvasGroup : Component { public bool blocksRaycasts = true; }

public static class Random
{
    static System.Random random = new System.Random();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Application
{
    public static string productName = "";
    public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
}

public class AudioSource : Component
{
    public float time;
    public bool isPlaying;
    public AudioClip oneShot;
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
    public void PlayOneShot(AudioClip clip) => oneShot = clip;
}

public class Animator : Component
{
    public string trigger;
    public void SetTrigger(string name) => trigger = name;
}

// Kept in a file of key=value lines: $PLAYERPREFS, else ~/.playerprefs.
public static class PlayerPrefs
{
    public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS")
        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");

    internal static Dictionary<string, string> Read(string file) => File.Exists(file)
        ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
        : new Dictionary<string, string>();

    internal static T Get<T>(Dictionary<string, string> values, string key, T defaultValue) =>
        values.TryGetValue(key, out var v) ? (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture) : defaultValue;

    static void Set(string key, object value)
    {
        var prefs = Read(path);
        prefs[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        // Every set writes the file at once, unlike Unity, which keeps changes until Save or quit.
        File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
    }

    public static int GetInt(string key, int defaultValue = 0) => Get(Read(path), key, defaultValue);
    public static float GetFloat(string key, float defaultValue = 0) => Get(Read(path), key, defaultValue);
    public static string GetString(string key, string defaultValue = "") => Get(Read(path), key, defaultValue);
    public static void SetInt(string key, int value) => Set(key, value);
    public static void SetFloat(string key, float value) => Set(key, value);
    public static void SetString(string key, string value) => Set(key, value);
}
