/*
 * Interstitial slot: follows the plugin's interstitial events for its id and starts loading when
 * it is constructed.
 */
namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// Completes on close or failure.
    /// </summary>
    internal class InterstitialAd : FullscreenAdSlot
    {
        public InterstitialAd(INativeAds nativeAds, string adId) : base(nativeAds, adId, "Interstitial")
        {
            AdsEvents.OnInterstitialLoadedEvent += OnLoaded;
            AdsEvents.OnInterstitialExpiredEvent += OnUnloaded;
            // This slot has a single failed event, so that event both marks the ad not loaded and
            // releases any pending callback.
            AdsEvents.OnInterstitialFailedEvent += (adId2, error) =>
            {
                if (adId2 != m_adId)
                    return;
                OnUnloaded(adId2);
                Complete();
            };
            AdsEvents.OnInterstitialClosedEvent += OnClosed;
            Load();
        }
    }
}
