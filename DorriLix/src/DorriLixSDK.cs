/*
 * Turns the game's calls into calls on FancyAds and on the Android plugin. Init must run first. It
 * loads the DorriLixSettings text from Resources and reads it both as AdSlots and as the config
 * server settings. It then decides whether analytics is on and hands the slots to FancyAds. The ad
 * methods pass straight through to FancyAds, always use rewarded slot 0 and pass no completion
 * callbacks except the rewarded one. The analytics methods go through Track to the plugin's static
 * Java methods.
 */
using System;
using DorriLix.Internal.Ads;
using UnityEngine;

namespace DorriLix
{
    /// <summary>
    /// Public entry of the library: the game's calls for ads and analytics.
    /// </summary>
    public static class DorriLixSDK
    {
        /// <summary>
        /// The ad settings file in the game's Resources.
        /// </summary>
        private const string SettingsPath = "DorriLixSettings";

        /// <summary>
        /// Stays false until Init sees the TTAndroid provider, so analytics calls made before Init
        /// are dropped.
        /// </summary>
        private static bool s_analyticsEnabled;

        /// <summary>
        /// Reads the ad settings and initializes the ads; onInited runs once init is done.
        /// </summary>
        public static void Init(Action onInited)
        {
            // If the settings asset is missing, Resources.Load returns null and reading text
            // throws before any ad state is set.
            string json = ((TextAsset)Resources.Load(SettingsPath, typeof(TextAsset))).text;
            AdSlots adSlots = JsonUtility.FromJson<AdSlots>(json);
            // The same JSON is read a second time, into Settings, because JsonUtility fills only
            // the fields that the target type declares.
            AdsServerConfig.s_serverUrl = JsonUtility.FromJson<AdsServerConfig.Settings>(json).ConfigServerUrl;
            // A settings file with no Provider field leaves it at its default, Empty, which keeps
            // analytics off.
            s_analyticsEnabled = adSlots.Provider == AdsProvider.TTAndroid;
            FancyAds.Init(adSlots, onInited);
        }

        public static bool IsAdsServiceEnabled()
        {
            return FancyAds.IsEnabled();
        }

        public static bool IsRewardedVdieoAdAvailable()
        {
            // Only rewarded slot 0 can be reached through this class, here and in
            // ShowRewardedVideoAd.
            return FancyAds.IsRewardedVideoAvailable(0);
        }

        public static void ShowRewardedVideoAd(Action<bool> onComplete)
        {
            FancyAds.ShowRewardedVideo(0, onComplete);
        }

        public static bool IsInterstitialAdAvailable()
        {
            return FancyAds.IsInterstitialAvailable();
        }

        public static void ShowInterstitialAd()
        {
            FancyAds.ShowInterstitial(null);
        }

        public static bool IsFullscreenVideoAdAvailable()
        {
            return FancyAds.IsFullscreenVideoAvailable();
        }

        public static void ShowFullscreenVideoAd()
        {
            FancyAds.ShowFullscreenVideo(null);
        }

        public static bool IsBannerAdAvailable()
        {
            return FancyAds.IsBannerAvailable();
        }

        public static void ShowBannerAd(bool atBottom)
        {
            // No shown or failed callbacks are passed, so the game cannot learn the banner's
            // outcome through this call.
            FancyAds.ShowBanner(atBottom, null, null);
        }

        public static void HideBannerAd()
        {
            FancyAds.HideBanner();
        }

        public static bool IsSplashAdAvailable()
        {
            return FancyAds.IsSplashAvailable();
        }

        public static void ShowSplashAd()
        {
            FancyAds.ShowSplash(null, true);
        }

        /// <summary>
        /// True once Init ran with the plugin's provider.
        /// </summary>
        public static bool IsAnalyticsEnabled()
        {
            return s_analyticsEnabled;
        }

        public static void TrackCustomEvent(string evt)
        {
            Track("trackEvent", evt);
        }

        public static void TrackCustomEvent(string evt, string info)
        {
            Track("trackEvent", evt, info);
        }

        public static void OnGameStarted(string level)
        {
            Track("onGameStarted", level);
        }

        public static void OnGameFinished(string level)
        {
            Track("onGameFinished", level);
        }

        public static void OnGameFailed(string level, string reason)
        {
            Track("onGameFailed", level, reason);
        }

        /// <summary>
        /// Hands an analytics call to the plugin, only when analytics is enabled.
        /// </summary>
        private static void Track(string method, params object[] args)
        {
            if (s_analyticsEnabled)
                TTAndroidNativeAds.s_plugin.CallStatic(method, args);
        }
    }
}
