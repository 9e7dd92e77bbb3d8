/*
 * Manages ads and analytics through the ad SDK for the whole game, and picks the first scene to
 * load. Awake registers the singleton, starts SDK initialization and keeps the object across scene
 * loads. The init callback shows a splash ad if one is ready, and scene 1 loads after a short
 * delay either way. GameShowReward stores an event name and shows a rewarded video; a successful
 * completion broadcasts that name through Messenger, so the listener for that name grants the
 * reward, and the name is then tracked as an analytics event. The other public methods show or
 * hide an ad format only when the SDK reports it available, and log otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DorriLix;
using DorriLix.Internal.Ads;

using UnityEngine.SceneManagement;

public class AdsManager : MonoBehaviour
{    
    /// <summary>
    /// Set to the most recent instance in Awake; other scripts call through it, so this object must
    /// have awoken before they use it.
    /// </summary>
    public static AdsManager Instance;
    /// <summary>
    /// Only one pending reward name is held: a second request before the callback fires replaces
    /// it, and only the latest name is broadcast.
    /// </summary>
    private string event_reward;
    void Awake()
    {
        Instance = this;
        DorriLixSDK.Init(OnDorriLixInitialized);
        // Keeps Instance valid after OnOpenScene replaces the scene with scene 1.
        DontDestroyOnLoad(gameObject);
    }

    IEnumerator OnOpenScene(float time)
    {
        yield return new WaitForSeconds(time);
        // Loads by build index, so the scene at index 1 in the build list is what follows the
        // splash.
        SceneManager.LoadScene(1);
    }
    public void GameShowReward(string event_str)
    {
        event_reward = event_str;
        UI_ShowRewardedVideo();
    }
    public void UI_ShowRewardedVideo()
    {
        // When no video is ready the player gets an in-game tip instead, and nothing is broadcast,
        // so no reward is granted.
        if (DorriLixSDK.IsRewardedVdieoAdAvailable())
        {
            DorriLixSDK.ShowRewardedVideoAd(OnRewardedVideoComplete);
        }
        else
        {
            Debug.Log("广告不可用");

            GameMainUI.GetInstance().OnSendTips("广告未加载");

        }

    }
    public void UI_ShowIntersitial()
    {
        if (DorriLixSDK.IsInterstitialAdAvailable())
        {
            DorriLixSDK.ShowInterstitialAd();
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }
    public void UI_ShowFullscreenVideo()
    {
        if (DorriLixSDK.IsFullscreenVideoAdAvailable())
        {
            DorriLixSDK.ShowFullscreenVideoAd();
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }
    public void UI_ShowBanner()
    {
        if (DorriLixSDK.IsBannerAdAvailable())
        {
            DorriLixSDK.ShowBannerAd(true);
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }
    public void UI_HideBanner()
    {
        if (DorriLixSDK.IsBannerAdAvailable())
        {
            DorriLixSDK.HideBannerAd();
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }
    /// <summary>
    /// Both branches load scene 1, with a 0.7 s delay after a splash and 0.3 s without one.
    /// </summary>
    public void UI_ShowSplash()
    {
        if (DorriLixSDK.IsSplashAdAvailable())
        {
            DorriLixSDK.ShowSplashAd();
            StartCoroutine(OnOpenScene(0.7f));
        }
        else
        {
            Debug.Log("广告不可用");
            StartCoroutine(OnOpenScene(0.3f));
        }
    }
   public   void GameSendTestEvent(string evt_str, string info_str)
    {
        if (DorriLixSDK.IsAnalyticsEnabled())
        {
            DorriLixSDK.TrackCustomEvent(evt_str, info_str);
        }
        else
        {
            Debug.Log("统计不可用");
        }
    }
    public void UI_SendTestEvent()
    {
        if (DorriLixSDK.IsAnalyticsEnabled())
        {
            DorriLixSDK.TrackCustomEvent("test_event");
        }
        else
        {
            Debug.Log("统计不可用");
        }
    }
    /// <summary>
    /// On false nothing is broadcast and event_reward keeps its value until the next request.
    /// </summary>
    private void OnRewardedVideoComplete(bool success)
    {
        Debug.Log("[激励]广告完成，领取奖励结果: " + success);
        if (success)
        {
            // Runs every handler added with Messenger.AddListener for this name, e.g.
            // FailedUI.OnFuHuo for the revive event.
            Messenger.Broadcast(event_reward);
            // The same name is sent as both event and info.
            GameSendTestEvent(event_reward,event_reward);
        }
    }
    /// <summary>
    /// 检查广告服务器配置
    /// </summary>
    private void CheckServerConfig()
    {
        StartCoroutine(AdsServerConfig.CheckServerConfig(OnServerConfigResponse));
    }

    private void OnServerConfigResponse(ConfigResponse response)
    {
        string msg;
        if (response != null)
        {
            msg = JsonUtility.ToJson(response);
        }
        else
        {
            msg = "Error: json is null!";
        }

    }
    private void OnDorriLixInitialized()
    {
        // With ads disabled the splash never runs, so scene 1 loads as when no splash ad is ready.
        if (!DorriLixSDK.IsAdsServiceEnabled())
        {
            Debug.LogWarning("广告服务未开启");
            StartCoroutine(OnOpenScene(0.3f));
            return;
        }

        // Scene 1 is loaded from inside UI_ShowSplash.
        UI_ShowSplash();
    }
    public void OnGameStarted(string level)
    {
        DorriLixSDK.OnGameStarted(level);
    }
    public void OnGameFinished(string level)
    {
        DorriLixSDK.OnGameFinished(level);
    }
    public void OnGameFailed(string level)
    {
        // The failure reason is passed as an empty string.
        DorriLixSDK.OnGameFailed(level, string.Empty);
    }
}
