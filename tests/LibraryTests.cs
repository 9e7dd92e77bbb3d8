using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DorriLix;
using DorriLix.Internal.Ads;
using UnityEngine;
using Xunit;

public class LibraryTests : World
{
    /// <summary>
    /// Rewarded slot 1 has an empty id, which the last test uses to check that a missing slot
    /// answers false at once.
    /// </summary>
    static AdSlots Slots(AdsProvider provider) => new AdSlots
    {
        Provider = provider, RewardVideoAdIds = new[] { "r0", "", "r2" }, InterstitialAdId = "i", SplashAdId = "s"
    };

    /// <summary>Init as the game does, from the ad settings, with the config server's reply.</summary>
    static void Init()
    {
        DorriLixSDK.Init(null);
        Host.Frames(2);
    }

    [Fact]
    public void InitWithTheEmptyProviderCallsBackAtOnceWithAdsOff()
    {
        int inited = 0;
        // With the Empty provider the callback runs inside Init, once, and every ad reports as
        // off.
        FancyAds.Init(Slots(AdsProvider.Empty), () => inited++);
        Assert.Equal(1, inited);
        Assert.True(FancyAds.IsInited());
        Assert.False(DorriLixSDK.IsAdsServiceEnabled());
        Assert.False(DorriLixSDK.IsSplashAdAvailable());
    }

    [Fact]
    public void InitWithThePluginWaitsForTheServerAndCallsBackOnce()
    {
        int inited = 0;
        DorriLixSDK.Init(() => inited++);
        Assert.True(FancyAds.IsInited());
        // With the plugin the callback waits for the server reply, which has arrived within 5
        // frames, and it still runs only once.
        Assert.Equal(0, inited);
        Host.Frames(5);
        Assert.Equal(1, inited);
        Assert.True(DorriLixSDK.IsAdsServiceEnabled());
        Assert.True(DorriLixSDK.IsRewardedVdieoAdAvailable());
        Assert.Contains("[FancyAds] Init ads with provider TTAndroid, autoload: True", Host.log);
    }

    [Fact]
    public void TheServerTurnsAdsOffWhileAnUnreadableOrMissingReplyLeavesThemOn()
    {
        // A reply that is not JSON leaves ads on, while the AdsOff reply turns them off.
        WithServerConfig(config => "not json", Init);
        Assert.True(DorriLixSDK.IsAdsServiceEnabled());
        WithServerConfig(AdsOff, Init);
        Assert.False(DorriLixSDK.IsAdsServiceEnabled());
        FancyAds.activeOnServer = true;
        // An address where no reply comes: Init must still call back once and leave ads on.
        AdsServerConfig.s_serverUrl = "http://127.0.0.1:1/";
        AdSlots slots = Slots(AdsProvider.TTAndroid);
        slots.UseConfigOnServer = true;
        int inited = 0;
        FancyAds.Init(slots, () => inited++);
        Host.Frames(2);
        Assert.Equal(1, inited);
        Assert.True(DorriLixSDK.IsAdsServiceEnabled());
    }

    [Fact]
    public void ARewardedVideoRewardsOnlyWhenTheRewardCameBeforeTheClose()
    {
        Init();
        List<bool> results = new List<bool>();
        DorriLixSDK.ShowRewardedVideoAd(results.Add);
        Assert.False(DorriLixSDK.IsRewardedVdieoAdAvailable());
        Host.Frames(2);
        Assert.True(DorriLixSDK.IsRewardedVdieoAdAvailable());
        DorriLixSDK.ShowRewardedVideoAd(results.Add);
        // A close with no reward before it yields false, and a failure to play yields false as
        // well.
        AdsEvents.RaiseRewardedVideoClosedEvent("rewarded_video_0");
        Host.Frames(2);
        DorriLixSDK.ShowRewardedVideoAd(results.Add);
        AdsEvents.RaiseRewardedVideoFailedToPlayEvent("rewarded_video_0", "no fill");
        Assert.Equal(new[] { true, false, false }, results);
    }

    [Fact]
    public void AnInterstitialCompletesOnCloseOrFailureAndLoadsAgain()
    {
        Init();
        int done = 0;
        // Completion waits a frame for the close, and another frame later the slot has loaded
        // again.
        FancyAds.ShowInterstitial(() => done++);
        Assert.Equal(0, done);
        Host.Frames(1);
        Assert.Equal(1, done);
        Host.Frames(1);
        Assert.True(DorriLixSDK.IsInterstitialAdAvailable());
        FancyAds.ShowInterstitial(() => done++);
        // A failure completes at once, and the slot stays unavailable until it reloads.
        AdsEvents.RaiseInterstitialFailedEvent("interstitial", "error");
        Assert.Equal(2, done);
        Assert.False(DorriLixSDK.IsInterstitialAdAvailable());
    }

    [Fact]
    public void AFullscreenVideoCompletesOnCloseOrWhenItFailsToPlay()
    {
        Init();
        int done = 0;
        FancyAds.ShowFullscreenVideo(() => done++);
        Host.Frames(2);
        Assert.Equal(1, done);
        Assert.True(DorriLixSDK.IsFullscreenVideoAdAvailable());
        FancyAds.ShowFullscreenVideo(() => done++);
        // A failure to play completes the second call at once, just as a close completed the
        // first.
        AdsEvents.RaiseFullscreenVideoFailedToPlayEvent("fullscreen_video", "error");
        Assert.Equal(2, done);
    }

    [Fact]
    public void TheBannerIsShownAndHidden()
    {
        Init();
        bool shown = false;
        // Passing false shows the banner at the top, as the log line says.
        FancyAds.ShowBanner(false, () => shown = true, null);
        Host.Frames(1);
        DorriLixSDK.HideBannerAd();
        Assert.True(shown);
        Assert.Contains("[AdsPlugin] banner shown: banner, top", Host.log);
        Assert.Contains("[AdsPlugin] banner hidden: banner", Host.log);
    }

    [Fact]
    public void TheSplashFinishesWhenThePluginSaysAndIsSkippedOnTheFirstLaunchWhenAsked()
    {
        AdSlots slots = Slots(AdsProvider.TTAndroid);
        slots.DontDisplaySplashOnFirstLaunch = true;
        FancyAds.Init(slots, null);
        int done = 0;
        // On the first launch with DontDisplaySplashOnFirstLaunch set, the splash completes at
        // once and the slot reports unavailable.
        FancyAds.ShowSplash(() => done++, true);
        Assert.Equal(1, done);
        Assert.False(FancyAds.IsSplashAvailable());
        FancyAds.Init(slots, null);
        // The second Init is no longer the first launch, so completion waits a frame for the
        // plugin and the splash is shown with id s.
        FancyAds.ShowSplash(() => done++, true);
        Assert.Equal(1, done);
        Host.Frames(1);
        Assert.Equal(2, done);
        Assert.False(FancyAds.IsSplashAvailable());
        Assert.Contains("[AdsPlugin] splash shown: s", Host.log);
    }

    [Fact]
    public void PluginCallbacksReachAdsEventsOnTheMainThreadAFrameLater()
    {
        AdsAndroidCallbacks callbacks = new AdsAndroidCallbacks();
        int mainThread = Environment.CurrentManagedThreadId, eventThread = 0;
        AdsEvents.OnBannerClickedEvent += adId => eventThread = Environment.CurrentManagedThreadId;
        // The callback runs on a worker thread but must not raise the event there; the event fires
        // on the test's thread during the next frame.
        Task.Run(() => callbacks.Invoke("OnPluginBannerClicked", new object[] { "banner" })).Wait();
        Assert.Equal(0, eventThread);
        Host.Frames(1);
        Assert.Equal(mainThread, eventThread);
    }

    [Fact]
    public void AnalyticsReachThePluginOnlyOnceInitRanWithItsProvider()
    {
        // Sent before Init, so no plugin line may appear for it.
        DorriLixSDK.TrackCustomEvent("early");
        Init();
        DorriLixSDK.TrackCustomEvent("evt", "info");
        DorriLixSDK.OnGameStarted("2");
        DorriLixSDK.OnGameFailed("2", "fell");
        Assert.Equal(new[] { "[AdsPlugin] event: evt, info", "[AdsPlugin] level started: 2", "[AdsPlugin] level failed: 2, fell" },
            Host.log.FindAll(l => l.StartsWith("[AdsPlugin] event") || l.StartsWith("[AdsPlugin] level")));
    }

    [Fact]
    public void NullSlotsThrowAndMissingOrUnloadedSlotsAnswerAtOnce()
    {
        // Assert.Throws wants exactly Exception, not a subtype.
        Assert.Throws<Exception>(() => FancyAds.Init(null, null));
        FancyAds.Init(Slots(AdsProvider.TTAndroid), null);
        List<bool> results = new List<bool>();
        // Slot 1 has no id and slot 2 has not loaded yet, so both answer false at once, and the
        // interstitial and the fullscreen video complete at once for the same reason.
        FancyAds.ShowRewardedVideo(1, results.Add);
        FancyAds.ShowRewardedVideo(2, results.Add);
        int done = 0;
        FancyAds.ShowInterstitial(() => done++);
        FancyAds.ShowFullscreenVideo(() => done++);
        Assert.Equal(new[] { false, false }, results);
        Assert.Equal(2, done);
        Host.Frames(1);
        // One frame is enough for slot 2 to finish loading.
        Assert.True(FancyAds.IsRewardedVideoAvailable(2));
    }
}
