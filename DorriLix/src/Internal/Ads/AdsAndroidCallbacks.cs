/*
 * Bridges ad callbacks from the Android plugin into Unity code. The Java side calls the methods of
 * this proxy by name, each method queues a closure with UnityThreadDispatcher, and that closure
 * later raises the matching static event on AdsEvents on the Unity thread. No state is kept
 * between calls: each callback only forwards its ad id, and its error text where there is one.
 */
using UnityEngine;

namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// Implements, through AndroidJavaProxy, the Java interface whose name is passed to the base
    /// constructor, so an instance can be handed to Java code as a listener. Java then reaches
    /// these methods by reflection, matching each one by name and parameter list.
    /// </summary>
    public class AdsAndroidCallbacks : AndroidJavaProxy
    {
        /// <summary>
        /// The string must be the fully qualified name of the Java interface. If it is wrong, Java
        /// cannot find the proxy's methods and no callbacks arrive.
        /// </summary>
        public AdsAndroidCallbacks() : base("com.fancy.mob.ads.UnityCallbacks")
        {
            // Runs before Java can hold this proxy. The dispatcher is therefore prepared before
            // any callback below tries to queue work on it.
            UnityThreadDispatcher.Init();
        }

        /// <summary>
        /// Private, but still reachable, because AndroidJavaProxy looks methods up by reflection.
        /// Renaming one or changing its parameters gives no compile error; the Java call just stops
        /// reaching it.
        /// </summary>
        void OnPluginRewardedVideoLoaded(string adId)
        {
            // Java calls this proxy on a Java thread, so raising the event here directly could run
            // Unity API code off the main thread. The lambda captures adId, and the event fires
            // later when the dispatcher runs queued work.
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseRewardedVideoLoadedEvent(adId);
            });
        }

        /// <summary>
        /// Reports that the reward was earned, kept apart from the closed callback. This lets
        /// listeners tell a finished view from one that was closed early.
        /// </summary>
        void OnPluginRewardedVideoDidGetReward(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseRewardedVideoGotRewardEvent(adId);
            });
        }

        void OnPluginRewardedVideoClosed(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseRewardedVideoClosedEvent(adId);
            });
        }

        void OnPluginRewardedVideoExpired(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseRewardedVideoExpiredEvent(adId);
            });
        }

        /// <summary>
        /// Error callbacks pass the plugin's error string through unchanged as the second event
        /// argument.
        /// </summary>
        void OnPluginRewardedVideoFailedToLoad(string adId, string error)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseRewardedVideoFailedToLoadEvent(adId, error);
            });
        }

        void OnPluginRewardedVideoFailedToPlay(string adId, string error)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseRewardedVideoFailedToPlayEvent(adId, error);
            });
        }

        /// <summary>
        /// The interstitial group has shown and clicked callbacks but no load-failure or
        /// play-failure pair. Its only error path is OnPluginInterstitialFailed.
        /// </summary>
        void OnPluginInterstitialLoaded(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseInterstitialLoadedEvent(adId);
            });
        }

        void OnPluginInterstitialShown(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseInterstitialShownEvent(adId);
            });
        }

        void OnPluginInterstitialClicked(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseInterstitialClickedEvent(adId);
            });
        }

        void OnPluginInterstitialClosed(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseInterstitialClosedEvent(adId);
            });
        }

        void OnPluginInterstitialExpired(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseInterstitialExpiredEvent(adId);
            });
        }

        void OnPluginInterstitialFailed(string adId, string error)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseInterstitialFailedEvent(adId, error);
            });
        }

        void OnPluginFullscreenVideoLoaded(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseFullscreenVideoLoadedEvent(adId);
            });
        }

        void OnPluginFullscreenVideoClosed(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseFullscreenVideoClosedEvent(adId);
            });
        }

        void OnPluginFullscreenVideoExpired(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseFullscreenVideoExpiredEvent(adId);
            });
        }

        void OnPluginFullscreenVideoFailedToLoad(string adId, string error)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseFullscreenVideoFailedToLoadEvent(adId, error);
            });
        }

        void OnPluginFullscreenVideoFailedToPlay(string adId, string error)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseFullscreenVideoFailedToPlayEvent(adId, error);
            });
        }

        /// <summary>
        /// The banner group has no loaded, closed or expired callbacks. Shown, clicked and failed
        /// are the only banner signals forwarded.
        /// </summary>
        void OnPluginBannerShown(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseBannerShownEvent(adId);
            });
        }

        void OnPluginBannerClicked(string adId)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseBannerClickedEvent(adId);
            });
        }

        void OnPluginBannerFailed(string adId, string error)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseBannerFailedEvent(adId, error);
            });
        }

        /// <summary>
        /// Splash callbacks carry no ad id, so listeners cannot tell one splash slot from another.
        /// </summary>
        void OnPluginSplashCompleted()
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseSplashCompletedEvent();
            });
        }

        void OnPluginSplashFailed(string error)
        {
            UnityThreadDispatcher.DispatchInUnityThread(() =>
            {
                AdsEvents.RaiseSplashFailedEvent(error);
            });
        }
    }
}
