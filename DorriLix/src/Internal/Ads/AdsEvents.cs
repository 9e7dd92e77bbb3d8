/*
 * A static hub of ad lifecycle events, sorted by ad format: rewarded video, interstitial,
 * fullscreen video, banner and splash. Each event has one matching Raise method that invokes it,
 * so code outside this type can trigger the events without reaching the delegates. Listeners
 * subscribe to the events, and AdsAndroidCallbacks calls the Raise methods from the Unity thread.
 */
using System;

namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// Interface for registering ads event.
    /// </summary>
    public static class AdsEvents
    {
        /// <summary>
        /// Each one-argument event passes the ad slot id reported by the plugin. A listener can
        /// compare it with its own id to ignore events for other slots.
        /// </summary>
        public static event Action<string> OnRewardedVideoLoadedEvent;
        public static event Action<string> OnRewardedVideoGotRewardEvent;
        public static event Action<string> OnRewardedVideoClosedEvent;
        public static event Action<string> OnRewardedVideoExpiredEvent;
        /// <summary>
        /// Two-argument events pass the ad id first and the plugin's error string second.
        /// </summary>
        public static event Action<string,string> OnRewardedVideoFailedToLoadEvent;
        public static event Action<string,string> OnRewardedVideoFailedToPlayEvent;

        public static event Action<string> OnInterstitialLoadedEvent;
        public static event Action<string> OnInterstitialShownEvent;
        public static event Action<string> OnInterstitialClickedEvent;
        public static event Action<string> OnInterstitialClosedEvent;
        public static event Action<string> OnInterstitialExpiredEvent;
        public static event Action<string,string> OnInterstitialFailedEvent;

        public static event Action<string> OnFullscreenVideoLoadedEvent;
        public static event Action<string> OnFullscreenVideoClosedEvent;
        public static event Action<string> OnFullscreenVideoExpiredEvent;
        public static event Action<string, string> OnFullscreenVideoFailedToLoadEvent;
        public static event Action<string, string> OnFullscreenVideoFailedToPlayEvent;

        public static event Action<string> OnBannerShownEvent;
        public static event Action<string> OnBannerClickedEvent;
        public static event Action<string,string> OnBannerFailedEvent;

        /// <summary>
        /// Splash events are the only ones with no id: completion has no arguments, and failure
        /// carries only the error text.
        /// </summary>
        public static event Action OnSplashCompletedEvent;
        public static event Action<string> OnSplashFailedEvent;

        /// <summary>
        /// The null-conditional invoke makes raising with no subscribers a no-op. Handlers run one
        /// after another on the calling thread. If one handler throws, the exception goes back to
        /// the raiser and the later handlers are skipped.
        /// </summary>
        public static void RaiseRewardedVideoLoadedEvent(string adId)
        {
            OnRewardedVideoLoadedEvent?.Invoke(adId);
        }

        public static void RaiseRewardedVideoGotRewardEvent(string adId)
        {
            OnRewardedVideoGotRewardEvent?.Invoke(adId);
        }

        public static void RaiseRewardedVideoClosedEvent(string adId)
        {
            OnRewardedVideoClosedEvent?.Invoke(adId);
        }

        public static void RaiseRewardedVideoExpiredEvent(string adId)
        {
            OnRewardedVideoExpiredEvent?.Invoke(adId);
        }

        public static void RaiseRewardedVideoFailedToLoadEvent(string adId, string error)
        {
            OnRewardedVideoFailedToLoadEvent?.Invoke(adId, error);
        }

        public static void RaiseRewardedVideoFailedToPlayEvent(string adId, string error)
        {
            OnRewardedVideoFailedToPlayEvent?.Invoke(adId, error);
        }

        public static void RaiseInterstitialLoadedEvent(string adId)
        {
            OnInterstitialLoadedEvent?.Invoke(adId);
        }

        public static void RaiseInterstitialShownEvent(string adId)
        {
            OnInterstitialShownEvent?.Invoke(adId);
        }

        public static void RaiseInterstitialClickedEvent(string adId)
        {
            OnInterstitialClickedEvent?.Invoke(adId);
        }

        public static void RaiseInterstitialClosedEvent(string adId)
        {
            OnInterstitialClosedEvent?.Invoke(adId);
        }

        public static void RaiseInterstitialExpiredEvent(string adId)
        {
            OnInterstitialExpiredEvent?.Invoke(adId);
        }

        /// <summary>
        /// The interstitial failure event covers both loading and showing, since there is just one
        /// interstitial error event.
        /// </summary>
        public static void RaiseInterstitialFailedEvent(string adId, string error)
        {
            OnInterstitialFailedEvent?.Invoke(adId, error);
        }

        public static void RaiseFullscreenVideoLoadedEvent(string adId)
        {
            OnFullscreenVideoLoadedEvent?.Invoke(adId);
        }

        public static void RaiseFullscreenVideoClosedEvent(string adId)
        {
            OnFullscreenVideoClosedEvent?.Invoke(adId);
        }

        public static void RaiseFullscreenVideoExpiredEvent(string adId)
        {
            OnFullscreenVideoExpiredEvent?.Invoke(adId);
        }

        public static void RaiseFullscreenVideoFailedToLoadEvent(string adId, string error)
        {
            OnFullscreenVideoFailedToLoadEvent?.Invoke(adId, error);
        }

        public static void RaiseFullscreenVideoFailedToPlayEvent(string adId, string error)
        {
            OnFullscreenVideoFailedToPlayEvent?.Invoke(adId, error);
        }

        /// <summary>
        /// Banner events report only shown, clicked and failed states.
        /// </summary>
        public static void RaiseBannerShownEvent(string adId)
        {
            OnBannerShownEvent?.Invoke(adId);
        }

        public static void RaiseBannerClickedEvent(string adId)
        {
            OnBannerClickedEvent?.Invoke(adId);
        }

        public static void RaiseBannerFailedEvent(string adId, string error)
        {
            OnBannerFailedEvent?.Invoke(adId, error);
        }

        /// <summary>
        /// Called with no arguments, matching the parameterless splash completion event.
        /// </summary>
        public static void RaiseSplashCompletedEvent()
        {
            OnSplashCompletedEvent?.Invoke();
        }

        public static void RaiseSplashFailedEvent(string error)
        {
            OnSplashFailedEvent?.Invoke(error);
        }
    }
}
