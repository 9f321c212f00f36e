/*
 * Checks the ad rules: restarts counted through the console line that Advertisement.Show prints,
 * AdsManager running its action only after a finished ad, and AdsController showing no ad right
 * after starting however many games are counted.
 */
using System.Linq;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : SceneTest
{
    /// <summary>
    /// The frame after the restart lets the reload happen and the next call's first frame runs the
    /// new scene's Start; returns the running total of ads, counted by splitting the output.
    /// </summary>
    int Restart()
    {
        Game.Step(false);
        Game.Scene.RestartTheGame();
        Game.Step(false);
        return output.ToString().Split("Video ad shown").Length - 1;
    }

    [Fact]
    public void Restarts_show_a_video_ad_each_time_the_count_reaches_AdInt_when_AdOn()
    {
        Settings("");
        Visoscriptas.counter = 1;
        // Totals 1, 1, 2, 2, 3 mean ads on the first, third and fifth restarts from counter 1;
        // with AdOn=false the total stays at 3.
        Assert.Equal(new[] { 1, 1, 2, 2, 3 }, Enumerable.Range(0, 5).Select(_ => Restart()));
        Settings("AdOn=false");
        Assert.Equal(new[] { 3, 3 }, Enumerable.Range(0, 2).Select(_ => Restart()));
    }

    [Fact]
    public void AdsManager_runs_the_action_only_after_a_finished_ad()
    {
        var runs = 0;
        AdsManager.Instance.Initialize(AdsProvider.UnityAds);
        foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed, ShowResult.Finished })
        {
            Advertisement.result = result;
            AdsManager.Instance.ShowVideoAd(() => runs++);
            Assert.Equal(result == ShowResult.Finished ? 1 : 0, runs);
        }
        AdsManager.Instance.ShowVideoAd();
        Assert.Equal(1, runs);
        Assert.True(AdsManager.Instance.IsVideoAdReady() && AdsManager.Instance.IsRewardedVideoAdReady());
    }

    [Fact]
    public void AdsController_shows_no_ad_before_three_minutes_whatever_the_games()
    {
        var runs = 0;
        AdsManager.Instance.Initialize(AdsProvider.UnityAds);
        AdsController.Instance.Initialize();
        for (var game = 0; game < 5; game++) AdsController.Instance.IncreaseGamesCount();
        AdsController.Instance.ShowVideoAdIfTimeToShow(() => runs++);
        Assert.Equal(0, runs);
        Assert.DoesNotContain("Video ad shown", output.ToString());
    }
}
