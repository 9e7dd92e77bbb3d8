/*
 * Wraps one banner id: showing and hiding go to the native plugin, and the plugin's shared banner
 * events are filtered to this id before OnAdShown or OnAdFailed run.
 */
using System;

namespace DorriLix.Internal.Ads
{
    internal enum BannerAdPosition
    {
        /// <summary>
        /// The plugin receives the position as an int, so Top is sent as 0 and Bottom as 1.
        /// </summary>
        Top,
        Bottom
    }

    /// <summary>
    /// Shown and hidden by the plugin; reports shown or failed for its own ad id.
    /// </summary>
    internal class BannerAd
    {
        public Action OnAdShown;
        public Action OnAdFailed;
        private readonly INativeAds m_nativeAds;
        private readonly string m_adId;

        public BannerAd(INativeAds nativeAds, string adId)
        {
            m_nativeAds = nativeAds;
            m_adId = adId;
            AdsEvents.OnBannerShownEvent += adId2 =>
            {
                if (adId2 == m_adId)
                    OnAdShown?.Invoke();
            };
            AdsEvents.OnBannerFailedEvent += (adId2, error) =>
            {
                if (adId2 == m_adId)
                    OnAdFailed?.Invoke();
            };
        }

        public void Show(BannerAdPosition position)
        {
            m_nativeAds.ShowBanner(m_adId, position);
        }

        public void Hide()
        {
            m_nativeAds.HideBanner(m_adId);
        }
    }
}
