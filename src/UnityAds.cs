/*
 * Provider backed by Unity Ads: it shows the plain video placement and reports an ad as ready only
 * while none of its own is in progress.
 */
using UnityEngine.Advertisements;

public class UnityAds : AdsProviderBase
{
    const string RewardedVideoId = "rewardedVideo";
    const string VideoId = "video";

    public override void ShowVideoAd()
    {
        if (!IsVideoAdReady())
        {
            return;
        }

        IsBeingShown = true;
        // The flag set above is cleared in HandleShowResult when the result callback arrives.
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show(VideoId, options);
    }

    public override bool IsRewardedVideoAdReady()
    {
        return Advertisement.IsReady(RewardedVideoId) && !IsBeingShown;
    }

    public override bool IsVideoAdReady()
    {
        return Advertisement.IsReady(VideoId) && !IsBeingShown;
    }

    void HandleShowResult(ShowResult result)
    {
        IsBeingShown = false;
        switch (result)
        {
            // Only a finished ad runs the completion callback; after a skipped or failed ad the
            // callback stays set.
            case ShowResult.Finished:
                OnFinalizeAd();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
