// Stand-in for the Unity Ads service: an ad is always ready; showing one prints a line and reports `result`.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions { public Action<ShowResult> resultCallback; }

public static class Advertisement
{
    public static ShowResult result = ShowResult.Finished;

    /// <summary>
    /// Always ready here, unlike Unity Ads.
    /// </summary>
    public static bool IsReady(string placementId) => true;

    public static void Show(string placementId, ShowOptions options)
    {
        Console.WriteLine("Video ad shown: " + placementId);
        options.resultCallback(result);
    }
}
