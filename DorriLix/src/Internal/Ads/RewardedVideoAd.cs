/*
 * Rewarded video slot: records whether the reward event arrived for its id. When the video closes
 * it reports that flag, and it reports false if the video fails to play.
 */
using System;

namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// Completes with true only when the reward came before the close.
    /// </summary>
    internal class RewardedVideoAd : AdSlot
    {
        public Action<bool> OnCompleted;
        /// <summary>
        /// Set by the reward event and cleared at each Show, so a reward from an earlier showing
        /// never counts.
        /// </summary>
        private bool m_rewarded;

        public RewardedVideoAd(INativeAds nativeAds, string adId) : base(nativeAds, adId, "RewardedVideo")
        {
            AdsEvents.OnRewardedVideoLoadedEvent += OnLoaded;
            AdsEvents.OnRewardedVideoExpiredEvent += OnUnloaded;
            AdsEvents.OnRewardedVideoFailedToLoadEvent += OnUnloaded;
            AdsEvents.OnRewardedVideoGotRewardEvent += adId2 =>
            {
                if (adId2 == m_adId)
                    m_rewarded = true;
            };
            AdsEvents.OnRewardedVideoClosedEvent += adId2 =>
            {
                if (adId2 != m_adId)
                    return;
                Complete(m_rewarded);
                LoadAfterClose();
            };
            AdsEvents.OnRewardedVideoFailedToPlayEvent += (adId2, error) =>
            {
                if (adId2 == m_adId)
                    Complete(false);
            };
            Load();
        }

        public override void Show()
        {
            m_rewarded = false;
            base.Show();
        }

        private void Complete(bool rewarded)
        {
            // Taking and clearing the callback first means it runs at most once per assignment;
            // for example, a close that arrives after a play failure calls nothing.
            Action<bool> onCompleted = OnCompleted;
            OnCompleted = null;
            onCompleted?.Invoke(rewarded);
        }
    }
}
