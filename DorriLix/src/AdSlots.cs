using System;

namespace DorriLix
{
    /// <summary>
    /// The ad provider: Empty turns the ads off.
    /// </summary>
    public enum AdsProvider
    {
        Empty,
        TTAndroid
    }

    /// <summary>
    /// Ad slot ids and options, read from the ad settings; an empty id leaves its slot out.
    /// </summary>
    [Serializable]
    public class AdSlots
    {
        public AdsProvider Provider;
        public string[] RewardVideoAdIds;
        public string InterstitialAdId;
        public string FullscreenVideoAdId;
        public string BannerAdId;
        public string SplashAdId;
        public bool DontDisplaySplashOnFirstLaunch;
        public bool UseConfigOnServer;
    }
}
