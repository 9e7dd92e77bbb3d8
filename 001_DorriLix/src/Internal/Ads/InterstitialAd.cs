using System;

namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// Completes on close or failure.
    /// </summary>
    internal class InterstitialAd : AdSlot
    {
        public Action OnCompleted;

        public InterstitialAd(INativeAds nativeAds, string adId) : base(nativeAds, adId, "Interstitial")
        {
            AdsEvents.OnInterstitialLoadedEvent += OnLoaded;
            AdsEvents.OnInterstitialExpiredEvent += OnUnloaded;
            AdsEvents.OnInterstitialFailedEvent += (adId2, error) =>
            {
                if (adId2 != m_adId)
                    return;
                OnUnloaded(adId2);
                Complete();
            };
            AdsEvents.OnInterstitialClosedEvent += adId2 =>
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
