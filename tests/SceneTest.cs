/*
 * Captures the console in output and gives helpers for remote settings, camera height and keys
 * ordered from lowest. Parallel runs are off because tests share the console, environment
 * variables and static state such as Host's object list.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: a fresh scene, a PlayerPrefs file of its own, no remote settings.
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("REMOTE_SETTINGS", null);
        Console.SetOut(output);
        Game.Launch();
    }

    protected static void Settings(string lines)
    {
        var path = Path.GetTempFileName();
        File.WriteAllText(path, lines);
        Environment.SetEnvironmentVariable("REMOTE_SETTINGS", path);
    }

    protected static float CameraY => Camera.main.transform.position.y;

    protected static Paspaudimas[] Keys() => Object.FindObjectsOfType<Paspaudimas>().OrderBy(k => k.transform.position.y).ToArray();
}
