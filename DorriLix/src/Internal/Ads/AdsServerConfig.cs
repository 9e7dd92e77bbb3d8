using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// Asks the config server named in the ad settings whether ads are on.
    /// </summary>
    public static class AdsServerConfig
    {
        /// <summary>
        /// The part of the ad settings that names the config server.
        /// </summary>
        [Serializable]
        internal class Settings
        {
            public string ConfigServerUrl;
        }

        internal static string s_serverUrl;

        public static bool ShouldCheckServerConfig()
        {
            return !string.IsNullOrEmpty(s_serverUrl);
        }

        /// <summary>
        /// Coroutine: GETs the config and passes it on, or null on a network error or unreadable reply.
        /// </summary>
        public static IEnumerator CheckServerConfig(Action<ConfigResponse> onResponse)
        {
            UnityWebRequest request = UnityWebRequest.Get(s_serverUrl);
            yield return request.SendWebRequest();

            ConfigResponse response = null;
            if (request.error == null)
            {
                try
                {
                    response = JsonUtility.FromJson<ConfigResponse>(request.downloadHandler.text);
                }
                catch (Exception)
                {
                    Debug.LogWarning("[AdsServerConfig] Unreadable config: " + request.downloadHandler.text);
                }
            }
            onResponse?.Invoke(response);
        }

        /// <summary>
        /// ads_enabled 0 turns the ads off.
        /// </summary>
        public static void ApplyServerConfig(ConfigResponse response)
        {
            FancyAds.activeOnServer = response.ads_enabled != 0;
        }
    }
}
