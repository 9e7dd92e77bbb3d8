// Stand-in for the ad network's Android plugin: its Java class com.fancy.mob.ads.AdsPlugin as a C# class.
// It keeps the callbacks proxy handed to init and answers each load and show through it, as the ad
// network would for an ad that is there; the analytics calls print the event and its values.
using UnityEngine;

namespace com.fancy.mob.ads
{
    public static class AdsPlugin
    {
        static AndroidJavaProxy s_callbacks;

        public static void init(string[] rewardedVideoIds, string interstitialId, string fullscreenVideoId, string bannerId, string splashId, AndroidJavaProxy callbacks) =>
            s_callbacks = callbacks;

        public static void loadRewardedVideo(string adId) => Answer("OnPluginRewardedVideoLoaded", adId);

        public static void showRewardedVideo(string adId)
        {
            Print("rewarded video shown", adId);
            Answer("OnPluginRewardedVideoDidGetReward", adId);
            Answer("OnPluginRewardedVideoClosed", adId);
        }

        public static void loadInterstitial(string adId) => Answer("OnPluginInterstitialLoaded", adId);

        public static void showInterstitial(string adId)
        {
            Print("interstitial shown", adId);
            Answer("OnPluginInterstitialShown", adId);
            Answer("OnPluginInterstitialClosed", adId);
        }

        public static void loadFullscreenVideo(string adId) => Answer("OnPluginFullscreenVideoLoaded", adId);

        public static void showFullscreenVideo(string adId)
        {
            Print("fullscreen video shown", adId);
            Answer("OnPluginFullscreenVideoClosed", adId);
        }

        public static void showBanner(string adId, int position)
        {
            Print("banner shown", adId, position == 1 ? "bottom" : "top");
            Answer("OnPluginBannerShown", adId);
        }

        public static void hideBanner(string adId) => Print("banner hidden", adId);

        public static void showSplash(string adId)
        {
            Print("splash shown", adId);
            Answer("OnPluginSplashCompleted");
        }

        public static void trackEvent(string evt) => Print("event", evt);

        public static void trackEvent(string evt, string info) => Print("event", evt, info);

        public static void onGameStarted(string level) => Print("level started", level);

        public static void onGameFinished(string level) => Print("level finished", level);

        public static void onGameFailed(string level, string reason) => Print("level failed", level, reason);

        static void Answer(string method, params object[] args) => s_callbacks.Invoke(method, args);

        static void Print(string what, params string[] values) => Debug.Log("[AdsPlugin] " + what + ": " + string.Join(", ", values));
    }
}
