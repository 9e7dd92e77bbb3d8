/*
 * Fullscreen video slot: follows the plugin's fullscreen video events for its id and starts its
 * first load as soon as it is built.
 */
namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// Completes on close or when it fails to play.
    /// </summary>
    internal class FullscreenVideoAd : FullscreenAdSlot
    {
        public FullscreenVideoAd(INativeAds nativeAds, string adId) : base(nativeAds, adId, "FullscreenVideo")
        {
            AdsEvents.OnFullscreenVideoLoadedEvent += OnLoaded;
            AdsEvents.OnFullscreenVideoExpiredEvent += OnUnloaded;
            AdsEvents.OnFullscreenVideoFailedToLoadEvent += OnUnloaded;
            // A play failure only runs the pending callback; unlike a close, it starts no new
            // load.
            AdsEvents.OnFullscreenVideoFailedToPlayEvent += (adId2, error) =>
            {
                if (adId2 == m_adId)
                    Complete();
            };
            AdsEvents.OnFullscreenVideoClosedEvent += OnClosed;
            Load();
        }
    }
}
