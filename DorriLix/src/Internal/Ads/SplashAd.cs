using System;
using UnityEngine;

namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// Calls onComplete, then cleanupAction, when the plugin reports the splash completed or failed.
    /// </summary>
    internal class SplashAd
    {
        /// <summary>
        /// Saved at the first launch, so later launches are not the first.
        /// </summary>
        private const string LaunchedKey = "DorriLix_Launched";

        public Action onComplete;
        public Action cleanupAction;
        private readonly INativeAds m_nativeAds;
        private readonly string m_adId;
        private readonly bool m_skip;

        public SplashAd(INativeAds nativeAds, string adId, bool dontDisplayOnFirstLaunch)
        {
            m_nativeAds = nativeAds;
            m_adId = adId;
            m_skip = dontDisplayOnFirstLaunch && !PlayerPrefs.HasKey(LaunchedKey);
            PlayerPrefs.SetInt(LaunchedKey, 1);
            AdsEvents.OnSplashCompletedEvent += OnFinished;
            AdsEvents.OnSplashFailedEvent += OnFailed;
        }

        /// <summary>
        /// Skipped, finishing at once, on the very first launch when the settings ask for it.
        /// </summary>
        public void Show()
        {
            if (m_skip)
                OnFinished();
            else
                m_nativeAds.ShowAd("Splash", m_adId);
        }

        /// <summary>
        /// Stops listening to the plugin.
        /// </summary>
        public void Destroy()
        {
            AdsEvents.OnSplashCompletedEvent -= OnFinished;
            AdsEvents.OnSplashFailedEvent -= OnFailed;
        }

        private void OnFinished()
        {
            onComplete?.Invoke();
            cleanupAction?.Invoke();
        }

        private void OnFailed(string error)
        {
            OnFinished();
        }
    }
}
