using System;
using DorriLix.Internal;
using DorriLix.Internal.Ads;
using UnityEngine;

namespace DorriLix
{
    /// <summary>
    /// Interface for showing ads.
    /// </summary>
    internal static class FancyAds
    {
        /// <summary>
        /// Set once Init returns, including when the server check is still pending, so IsInited can
        /// be true before onInited has run.
        /// </summary>
        private static bool s_inited;
        /// <summary>
        /// Holds the init callback only while a server config request is in flight; cleared after
        /// it fires so it runs at most once.
        /// </summary>
        private static Action s_onInited;

        private static INativeAds s_nativeAds;

        /// <summary>
        /// Indexed like AdSlots.RewardVideoAdIds, so an entry stays null where its id was empty.
        /// </summary>
        private static RewardedVideoAd[] s_rewardedVideoAds;
        private static InterstitialAd s_interstitialAd;
        private static FullscreenVideoAd s_fullscreenVideoAd;
        private static BannerAd s_bannerAd;
        private static SplashAd s_splashAd;

        /// <summary>
        /// Flag enables loading ads after closing ad.
        /// </summary>
        public static bool autoLoad = true;

        /// <summary>
        /// Flag indicates ads is enable.
        /// </summary>
        internal static bool activeOnServer = true;

        /// <summary>
        /// Returns true if FancyAds.Init() has successfully completed.
        /// </summary>
        /// <returns> Flag has been initialized or not. </returns>
        public static bool IsInited()
        {
            return s_inited;
        }

        /// <summary>
        /// Initialize by ad slot ids.
        /// </summary>
        /// <param name="adSlots"></param>
        /// <param name="onInited"></param>
        public static void Init(AdSlots adSlots, Action onInited)
        {
            // A null AdSlots is rejected with an exception rather than treated like the Empty
            // provider.
            if (adSlots == null)
                throw new Exception("AdSlots is null!");

            // The Empty provider marks init done and calls back at once, leaving every slot and
            // the native plugin null, so IsEnabled returns false.
            if (adSlots.Provider == AdsProvider.Empty)
            {
                s_inited = true;

                onInited?.Invoke();
                return;
            }

            // The native plugin must exist before any slot is built, since every slot receives
            // s_nativeAds.
            CreateNativeAds(adSlots);

            string[] rewardVideoAdIds = adSlots.RewardVideoAdIds;
            // An empty first id skips all rewarded slots, even if later ids are set.
            if (rewardVideoAdIds != null && rewardVideoAdIds.Length > 0 && !string.IsNullOrEmpty(rewardVideoAdIds[0]))
            {
                // The array keeps the full id count so callers can use the same index as in the
                // configured ids; e.g. ids {"a", "", "c"} give slots at 0 and 2 and null at 1.
                s_rewardedVideoAds = new RewardedVideoAd[rewardVideoAdIds.Length];

                for (int i = 0; i < rewardVideoAdIds.Length; i++)
                {
                    if (string.IsNullOrEmpty(rewardVideoAdIds[i]))
                        continue;

                    s_rewardedVideoAds[i] = new RewardedVideoAd(s_nativeAds, rewardVideoAdIds[i]);
                }
            }

            string adId = adSlots.InterstitialAdId;
            if (!string.IsNullOrEmpty(adId))
                s_interstitialAd = new InterstitialAd(s_nativeAds, adId);

            adId = adSlots.FullscreenVideoAdId;
            if (!string.IsNullOrEmpty(adId))
                s_fullscreenVideoAd = new FullscreenVideoAd(s_nativeAds, adId);

            adId = adSlots.BannerAdId;
            if (!string.IsNullOrEmpty(adId))
                s_bannerAd = new BannerAd(s_nativeAds, adId);

            adId = adSlots.SplashAdId;
            if (!string.IsNullOrEmpty(adId))
                s_splashAd = new SplashAd(s_nativeAds, adId, adSlots.DontDisplaySplashOnFirstLaunch);

            // Only when the slots ask for it and AdsServerConfig says a check is due does the
            // callback wait for the server reply.
            bool shouldCheckConfig = adSlots.UseConfigOnServer &&
                                     AdsServerConfig.ShouldCheckServerConfig();
            if (shouldCheckConfig)
            {
                // Stored before the coroutine starts so the response handler can find it even if
                // the reply arrives quickly.
                s_onInited = onInited;
                DorriLixBehaviour.Instance.StartCoroutine(
                    AdsServerConfig.CheckServerConfig(OnServerConfigResponse)
                );
            }
            else
            {
                onInited?.Invoke();
            }

            // Set after the callback paths, so code running inside a synchronous onInited still
            // sees IsInited false.
            s_inited = true;
        }

        /// <summary>
        /// Returns true if native ad plugin is successfully initialized.
        /// </summary>
        /// <returns> Ads is enable or not. </returns>
        public static bool IsEnabled()
        {
            // activeOnServer can be turned off by the server config, which disables ads even after
            // the plugin is created.
            return activeOnServer && s_nativeAds != null;
        }

        /// <summary>
        /// Runs the stored init callback even when the request gave no response, so init always
        /// finishes; the config is applied only on a non-null response.
        /// </summary>
        static void OnServerConfigResponse(ConfigResponse response)
        {
            if (response != null)
                AdsServerConfig.ApplyServerConfig(response);

            if (s_onInited != null)
            {
                s_onInited();
                s_onInited = null;
            }
        }

        static void CreateNativeAds(AdSlots adSlots)
        {
            s_nativeAds = new TTAndroidNativeAds();
            s_nativeAds.Init(adSlots);

            // The plugin decides autoLoad, overwriting any value the game set before Init.
            autoLoad = s_nativeAds.ShouldEnableAutoLoad();

            Debug.Log(
                $"[FancyAds] Init ads with provider {s_nativeAds.GetProviderName()}, autoload: {autoLoad}"
            );
        }

        /// <summary>
        /// Returns true if a rewarded video is available.
        /// </summary>
        /// <param name="index"></param>
        /// <returns> Flag rewarded video is available or not. </returns>
        public static bool IsRewardedVideoAvailable(int index)
        {
            // index is not range-checked; an index beyond the configured ids throws.
            return s_rewardedVideoAds != null && s_rewardedVideoAds[index] != null && s_rewardedVideoAds[index].IsLoaded();
        }

        /// <summary>
        /// Call to display a rewarded video.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="onComplete"></param>
        public static void ShowRewardedVideo(int index, Action<bool> onComplete)
        {
            // Every path but a successful Show reports false to onComplete, so callers always get
            // one answer.
            if (s_rewardedVideoAds == null || s_rewardedVideoAds[index] == null)
            {
                Debug.Log($"[FancyAds] No registered rewarded video ad slot. Index: {index}");
            }
            else if (!s_rewardedVideoAds[index].IsLoaded())
            {
                Debug.Log("[FancyAds] Rewarded video ad is not loaded yet. Index: " + index);
            }
            else
            {
                Debug.Log("[FancyAds] Displaying a rewarded video ad with index: " + index);
                // Replaces any earlier callback on this slot; only the latest caller is notified.
                s_rewardedVideoAds[index].OnCompleted = onComplete;
                s_rewardedVideoAds[index].Show();
                return;
            }

            onComplete?.Invoke(false);
        }

        /// <summary>
        /// Returns true if an interstitial is available.
        /// </summary>
        /// <returns> Flag interstitial ad is available or not. </returns>
        public static bool IsInterstitialAvailable()
        {
            return s_interstitialAd != null && s_interstitialAd.IsLoaded();
        }

        /// <summary>
        /// Call function to display fullscreen ad.
        /// </summary>
        /// <param name="onComplete"></param>
        public static void ShowInterstitial(Action onComplete)
        {
            // When nothing can be shown the callback still runs at once, so the game flow does not
            // stall.
            if (s_interstitialAd == null)
            {
                Debug.Log("[FancyAds] No registered intersitial ad slot.");
            }
            else if (!s_interstitialAd.IsLoaded())
            {
                Debug.Log("[FancyAds] Intersitial ad is not loaded yet.");
            }
            else
            {
                s_interstitialAd.OnCompleted = onComplete;
                s_interstitialAd.Show();
                return;
            }

            onComplete?.Invoke();
        }

        /// <summary>
        /// Returns true if a fullscreen video is available.
        /// </summary>
        /// <returns> Flag fullscreen video is available or not. </returns>
        public static bool IsFullscreenVideoAvailable()
        {
            return s_fullscreenVideoAd != null && s_fullscreenVideoAd.IsLoaded();
        }

        /// <summary>
        /// Call function to display fullscreen video ad.
        /// </summary>
        /// <param name="onComplete"></param>
        public static void ShowFullscreenVideo(Action onComplete)
        {
            // Same fallback as interstitials: the callback runs immediately when no video can be
            // shown.
            if (s_fullscreenVideoAd == null)
            {
                Debug.Log("[FancyAds] No registered fullscreen ad slot.");
            }
            else if (!s_fullscreenVideoAd.IsLoaded())
            {
                Debug.Log("[FancyAds] Fullscreen ad is not loaded yet.");
            }
            else
            {
                s_fullscreenVideoAd.OnCompleted = onComplete;
                s_fullscreenVideoAd.Show();
                return;
            }

            onComplete?.Invoke();
        }

        /// <summary>
        /// Returns true if the banner is available
        /// </summary>
        /// <returns> Flag banner ad is available or not. </returns>
        public static bool IsBannerAvailable()
        {
            // True as soon as a banner slot is configured, without checking that a banner is
            // loaded.
            return s_bannerAd != null;
        }

        /// <summary>
        /// Show banner ad.
        /// </summary>
        /// <param name="isAtBottom"></param>
        /// <param name="onAdDisplayed"></param>
        /// <param name="onAdFailed"></param>
        public static void ShowBanner(bool isAtBottom, Action onAdDisplayed, Action onAdFailed)
        {
            // Requires a configured banner slot; with none s_bannerAd is null and this throws.
            s_bannerAd.OnAdShown = onAdDisplayed;
            s_bannerAd.OnAdFailed = onAdFailed;

            s_bannerAd.Show(isAtBottom ? BannerAdPosition.Bottom : BannerAdPosition.Top);
        }

        /// <summary>
        /// Hide currently shown banner ad.
        /// </summary>
        public static void HideBanner()
        {
            // Requires a configured banner slot; with none this throws.
            s_bannerAd.Hide();
        }

        /// <summary>
        /// Check loaded splash ad is available or not
        /// </summary>
        /// <returns></returns>
        public static bool IsSplashAvailable()
        {
            // True once a splash slot is configured; it becomes false after CleanupSplash releases
            // it.
            return s_splashAd != null;
        }

        /// <summary>
        /// Display splash ad
        /// </summary>
        /// <param name="onComplete"></param>
        /// <param name="autoCleanup"></param>
        public static void ShowSplash(Action onComplete, bool autoCleanup)
        {
            if (s_splashAd == null)
            {
                onComplete?.Invoke();
            }
            else
            {
                // The completion callback is handed to the splash ad, which runs it; FancyAds does
                // not call it.
                s_splashAd.onComplete = onComplete;

                // With autoCleanup the splash reference is released through CleanupSplash, so
                // later calls take the no-splash path.
                if (autoCleanup)
                    s_splashAd.cleanupAction = CleanupSplash;

                s_splashAd.Show();
            }
        }

        /// <summary>
        /// This function should be called after ad has been displayed.
        /// Since splash ad reference will be released in this function.
        /// </summary>
        public static void CleanupSplash()
        {
            // Safe to call repeatedly; after the first call the reference is null and nothing
            // happens.
            if (s_splashAd != null)
            {
                s_splashAd.Destroy();
                s_splashAd = null;
            }
        }
    }
}
