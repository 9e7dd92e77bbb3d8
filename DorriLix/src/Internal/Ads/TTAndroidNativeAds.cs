using UnityEngine;

namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// Reaches the Android ad plugin through its Java class; the plugin answers through AdsAndroidCallbacks.
    /// </summary>
    internal class TTAndroidNativeAds : INativeAds
    {
        /// <summary>
        /// The plugin's Java class, which also takes the analytics calls.
        /// </summary>
        internal static readonly AndroidJavaClass s_plugin = new AndroidJavaClass("com.fancy.mob.ads.AdsPlugin");

        public void Init(AdSlots adSlots)
        {
            s_plugin.CallStatic("init", adSlots.RewardVideoAdIds, adSlots.InterstitialAdId, adSlots.FullscreenVideoAdId,
                adSlots.BannerAdId, adSlots.SplashAdId, new AdsAndroidCallbacks());
        }

        public bool ShouldEnableAutoLoad()
        {
            return true;
        }

        public string GetProviderName()
        {
            return AdsProvider.TTAndroid.ToString();
        }

        /// <summary>
        /// adType is RewardedVideo, Interstitial or FullscreenVideo, as in the plugin's method names.
        /// </summary>
        public void LoadAd(string adType, string adId)
        {
            s_plugin.CallStatic("load" + adType, adId);
        }

        public void ShowAd(string adType, string adId)
        {
            s_plugin.CallStatic("show" + adType, adId);
        }

        public void ShowBanner(string adId, BannerAdPosition position)
        {
            s_plugin.CallStatic("showBanner", adId, (int)position);
        }

        public void HideBanner(string adId)
        {
            s_plugin.CallStatic("hideBanner", adId);
        }
    }
}
