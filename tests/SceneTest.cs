using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene 0 of the example, a PlayerPrefs file of its own and no remote settings.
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

    protected static float CameraY => Camera.main.transform.position.y;

    protected static Paspaudimas[] Keys() => Object.FindObjectsOfType<Paspaudimas>().OrderBy(k => k.transform.position.y).ToArray();
}
