using System;

namespace ALVOVIA
{
    public static class DeviceUtil
    {
        /// <summary>
        /// The user agent of the phone's browser.
        /// </summary>
        public static readonly string UserAgent = "Mozilla/5.0 (iPhone; CPU iPhone OS 8_1 like Mac OS X) AppleWebKit/600.1.4 (KHTML, like Gecko) Mobile/12B411";
    }
}

namespace ALVOVIA.Common
{
    public static class URLUtil
    {
        /// <summary>
        /// True for an http:// or https:// address.
        /// </summary>
        public static bool IsNetworkUrl(string url)
        {
            return !string.IsNullOrEmpty(url) && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
        }
    }
}
