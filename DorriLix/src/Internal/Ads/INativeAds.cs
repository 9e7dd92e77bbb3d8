namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// The native ad plugin of a provider.
    /// </summary>
    internal interface INativeAds
    {
        void Init(AdSlots adSlots);
        bool ShouldEnableAutoLoad();
        string GetProviderName();
        void LoadAd(string adType, string adId);
        void ShowAd(string adType, string adId);
        void ShowBanner(string adId, BannerAdPosition position);
        void HideBanner(string adId);
    }
}
