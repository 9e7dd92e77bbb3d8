using System;

namespace DorriLix.Internal.Ads
{
    /// <summary>
    /// Filled from the server JSON, so field names must match the reply keys.
    /// </summary>
    [Serializable]
    public class ConfigResponse
    {
        public int status; // server status
        public string msg; // msg from server
        /// <summary>
        /// An int, not a bool, as sent by the server.
        /// </summary>
        public int ads_enabled; // enable ads by server
        public string version;
    }
}
