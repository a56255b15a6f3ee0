using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Ads.Implementation.Configs;
using CalsaLio.Ads.Implementation.Models;
using CalsaLio.API;
using CalsaLio.AsyncLoader;
using CalsaLio.Statistics.API;
using CalsaLio.Windows;
using Host;
using Planes.CoreModules;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using static RuleKit;

public class RuleAdsTests : RuleTest
{
    private int ran;
    private void Next() => ran++;

    // Shipped pacing: the first ad after > 5 s and >= 1 death or level; later ads after > 20 s and >= 2.
    [Fact]
    public void Interstitial_FirstAndLaterThresholds_StrictTime_DeathsAndLevelsCount()
    {
        BootPastTutorial();
        var gate = Get<InterstitialsDisplayModel>();
        Player.Wait(2.5f);
        Assert.True(Time.unscaledTime > 5);
        Assert.False(gate.TryShowAd(AdPlacement.Restart, Next));   // no death or level yet
        Assert.Equal(1, ran);                                       // the continuation ran at once
        HApi.Gameplay.EndLevel();                                   // a finished level counts

        // time must pass strictly: exactly the threshold is not enough
        Set(HApi.Utils.GetConfig<InterstitialAdsConfig>(), "firstAdShowParameters.timeBeforeAdShown", Time.unscaledTime);
        Assert.False(gate.TryShowAd(AdPlacement.Restart, Next));
        Assert.Equal(2, ran);
        Player.Frames(1);
        Assert.True(gate.TryShowAd(AdPlacement.Restart, Next));
        Assert.Equal(2, ran);                                       // waits for the ad
        Assert.Equal(AdPlacement.Restart, SdkMgr.LastShown);
        Assert.True(Player.Until(() => ran == 3, 2));
        Assert.Equal(1, Get<ILifetimeStatistics>().AdsDisplayedCount);

        // later ads: a death counts too; 1 since the ad and 6 s would pass the first-ad thresholds, not these
        Play();
        Player.Wait(1);
        Crash();
        Player.Wait(6);
        Assert.Equal(1, SdkMgr.ShownCount);                         // the death ad was declined
        Assert.False(gate.TryShowAd(AdPlacement.Restart, Next));
        HApi.Gameplay.EndLevel();                                   // 2 since the ad, but only ~7 s
        Assert.False(gate.TryShowAd(AdPlacement.Restart, Next));
        Player.Wait(14);
        Assert.True(gate.TryShowAd(AdPlacement.Restart, Next));
        Assert.Equal(2, SdkMgr.ShownCount);
    }

    // allAdsResetCounter: any ad (here a rewarded one) restarts both counters, else only an interstitial does.
    [Fact]
    public void Interstitial_ResetCounterFlag_DecidesWhetherRewardedAdsCount()
    {
        Player.Boot();
        var cfg = HApi.Utils.GetConfig<InterstitialAdsConfig>();
        foreach (string p in new[] { "firstAdShowParameters", "nextAdsShowParameters" })
        {
            Set(cfg, p + ".timeBeforeAdShown", 2f);
            Set(cfg, p + ".deathsBeforeAdShown", 1);
        }
        HApi.Gameplay.EndLevel();
        bool? rewarded = null;
        HApi.Utils.ShowCustomRewardAd(ok => rewarded = ok);
        Assert.True(Player.Until(() => rewarded == true, 2));
        var gate = Get<InterstitialsDisplayModel>();
        Assert.True(cfg.AllAdsResetCounter);
        Assert.False(gate.TryShowAd(AdPlacement.Death, Next));     // the rewarded ad reset time and count
        Set(cfg, "allAdsResetCounter", false);
        Assert.True(gate.TryShowAd(AdPlacement.Death, Next));      // counted from the last interstitial (none)
        Assert.Equal(AdPlacement.Death, SdkMgr.LastShown);
    }

    // With ads off a show completes at once as Finished, without the SDK; with ads on, a skipped ad is no reward.
    [Fact]
    public void AdsDisabled_CompleteAtOnceAsFinished()
    {
        Player.Boot();
        var ads = Get<IAdsEnabledModel>();
        ads.EnableAds(false);
        HApi.Gameplay.EndLevel();
        Player.Wait(3);
        Assert.True(Get<InterstitialsDisplayModel>().TryShowAd(AdPlacement.Death, Next));
        Assert.Equal(1, ran);                                       // "finished" before TryShowAd returned
        bool? rewarded = null;
        HApi.Utils.ShowCustomRewardAd(ok => rewarded = ok);
        Assert.True(rewarded);
        Assert.Equal(0, SdkMgr.ShownCount);
        Assert.Equal(2, Get<ILifetimeStatistics>().AdsDisplayedCount);

        ads.EnableAds(true);
        SdkMgr.NextResult = AdResult.Skipped;
        rewarded = null;
        HApi.Utils.ShowCustomRewardAd(ok => rewarded = ok);
        Assert.Null(rewarded);
        Assert.True(Player.Until(() => rewarded != null, 2));
        Assert.False(rewarded);
        Assert.Equal(1, SdkMgr.ShownCount);
    }

    private static bool Shown(string name) => Player.Until(() => Player.Ready(name), 1);
    private static bool Gone(string name) => Player.Until(() => Player.Find(name) == null, 1);

    // An offer needs the continue ad on, a game of >= 3 s and a continue not used since the last restart.
    [Fact]
    public void ContinueOffer_Conditions()
    {
        BootPastTutorial();
        Play();
        Player.Wait(1);
        Crash();                                                    // too short a game: it ends
        Assert.True(Shown("LevelFailedView"));
        Assert.Null(Player.Find("ContinueButton"));

        Restart();
        Play();
        Player.Wait(3.5f);
        Crash();
        Assert.True(Shown("ContinueButton"));
        Assert.Null(Player.Find("LevelFailedView"));
        Assert.True(Player.Click("ContinueButton"));
        Assert.True(Player.Until(() => Core.Instance.IsInGameplay, 2));
        Assert.True(Gone("ContinueButton"));
        Crash();                                                    // continue already used in this run
        Assert.True(Shown("LevelFailedView"));
        Assert.Null(Player.Find("ContinueButton"));

        Restart();
        Play();
        Player.Wait(3.5f);
        Crash();
        Assert.True(Shown("ContinueButton"));                        // a restart gives the offer back
        Player.Wait(5);                                             // the offer runs out: game end
        Assert.True(Shown("LevelFailedView"));
        Assert.True(Gone("ContinueButton"));

        Set(HApi.Utils.GetConfig<ContinueAdConfig>(), "isAdEnabled", false);
        Restart();
        Play();
        Player.Wait(3.5f);
        Crash();
        Assert.True(Shown("LevelFailedView"));
        Assert.Null(Player.Find("ContinueButton"));
    }

    // Shows are counted (one window), hides count down; the real-time timeout closes it and forgets the count.
    [Fact]
    public void AsyncLoader_CountsShowsAndTimesOut()
    {
        Player.Boot();
        var loader = Get<IAsyncLoaderModel>();
        loader.TryShow();
        loader.TryShow();
        Player.Frames(1);
        Assert.Single(Object.FindObjectsOfType<AsyncLoaderWindow>());
        loader.TryHide();
        Player.Wait(0.5f);
        Assert.NotNull(Player.Find("AsyncLoaderWindow"));
        loader.TryHide();
        Assert.True(Gone("AsyncLoaderWindow"));

        loader.TryShow();
        loader.TryShow();
        Time.timeScale = 0;                                         // real time, not game time
        Player.Wait(2.5f);
        Assert.NotNull(Player.Find("AsyncLoaderWindow"));
        Player.Wait(0.6f);
        Assert.True(Gone("AsyncLoaderWindow"));
        loader.TryShow();                                           // count was reset: a new window
        Assert.True(Shown("AsyncLoaderWindow"));
        var dimmed = Object.FindObjectOfType<AsyncLoaderWindow>();
        loader.TryShow(true);                                       // full fade replaces it
        Player.Wait(0.5f);
        Assert.True(dimmed == null);
        Assert.Equal(WindowFadeMode.FullScreen, Object.FindObjectOfType<AsyncLoaderWindow>().fadeMode);
        loader.TryHide();
        Player.Wait(0.5f);
        Assert.NotNull(Player.Find("AsyncLoaderWindow"));
        loader.TryHide();
        Assert.True(Gone("AsyncLoaderWindow"));
    }
}
