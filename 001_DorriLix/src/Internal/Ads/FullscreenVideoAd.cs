using System;

namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// Completes on close or when it fails to play.
    /// </summary>
    internal class FullscreenVideoAd : AdSlot
    {
        public Action OnCompleted;

        public FullscreenVideoAd(INativeAds nativeAds, string adId) : base(nativeAds, adId, "FullscreenVideo")
        {
            AdsEvents.OnFullscreenVideoLoadedEvent += OnLoaded;
            AdsEvents.OnFullscreenVideoExpiredEvent += OnUnloaded;
            AdsEvents.OnFullscreenVideoFailedToLoadEvent += OnUnloaded;
            AdsEvents.OnFullscreenVideoFailedToPlayEvent += (adId2, error) =>
            {
                if (adId2 == m_adId)
                    Complete();
            };
            AdsEvents.OnFullscreenVideoClosedEvent += adId2 =>
            {
                if (adId2 != m_adId)
                    return;
                Complete();
                LoadAfterClose();
            };
            Load();
        }

        private void Complete()
        {
            Action onCompleted = OnCompleted;
            OnCompleted = null;
            onCompleted?.Invoke();
        }
    }
}
