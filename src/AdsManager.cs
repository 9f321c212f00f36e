/*
 * Single shared front for one ad provider. Initialize must run first, because it creates the
 * provider that every other call forwards to.
 */
using System;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();
    private AdsProviderBase AdsProvider;

    private AdsManager()
    {

    }

    public void Initialize(AdsProvider adsProvider)
    {
        SetAdsProvider(adsProvider);
        AdsProvider.Initialize();
    }

    public void ShowVideoAd()
    {
        AdsProvider.ShowVideoAd();
    }

    public void ShowVideoAd(Action action)
    {
        // The callback is stored on the provider, which runs it once a shown ad finishes.
        AdsProvider.FinalizeAd = action;
        ShowVideoAd();
    }

    public bool IsRewardedVideoAdReady()
    {
        return AdsProvider.IsRewardedVideoAdReady();
    }

    public bool IsVideoAdReady()
    {
        return AdsProvider.IsVideoAdReady();
    }

    void SetAdsProvider(AdsProvider adsProvider)
    {
        AdsProvider = new UnityAds();
    }

    event EventHandler FinalizeAd;
}
