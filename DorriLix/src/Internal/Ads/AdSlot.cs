using System;

namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// A slot whose ad is loaded before it is shown: it follows the loaded, expired and failed events of
    /// its own ad id.
    /// </summary>
    internal abstract class AdSlot
    {
        protected readonly INativeAds m_nativeAds;
        protected readonly string m_adId;
        private readonly string m_adType;
        private bool m_loaded;

        protected AdSlot(INativeAds nativeAds, string adId, string adType)
        {
            m_nativeAds = nativeAds;
            m_adId = adId;
            m_adType = adType;
        }

        public bool IsLoaded()
        {
            return m_loaded;
        }

        protected void Load()
        {
            m_loaded = false;
            m_nativeAds.LoadAd(m_adType, m_adId);
        }

        /// <summary>
        /// A shown ad is used up until the next load.
        /// </summary>
        public virtual void Show()
        {
            m_loaded = false;
            m_nativeAds.ShowAd(m_adType, m_adId);
        }

        protected void OnLoaded(string adId)
        {
            if (adId == m_adId)
                m_loaded = true;
        }

        protected void OnUnloaded(string adId)
        {
            if (adId == m_adId)
                m_loaded = false;
        }

        protected void OnUnloaded(string adId, string error)
        {
            OnUnloaded(adId);
        }

        /// <summary>
        /// After a close the slot loads again when FancyAds.autoLoad is set.
        /// </summary>
        protected void LoadAfterClose()
        {
            if (FancyAds.autoLoad)
                Load();
        }
    }

    /// <summary>
    /// A slot whose ad covers the screen: OnCompleted runs once when it closes or fails.
    /// </summary>
    internal abstract class FullscreenAdSlot : AdSlot
    {
        public Action OnCompleted;

        protected FullscreenAdSlot(INativeAds nativeAds, string adId, string adType) : base(nativeAds, adId, adType)
        {
        }

        protected void Complete()
        {
            Action onCompleted = OnCompleted;
            OnCompleted = null;
            onCompleted?.Invoke();
        }

        protected void OnClosed(string adId)
        {
            if (adId != m_adId)
                return;
            Complete();
            LoadAfterClose();
        }
    }
}
