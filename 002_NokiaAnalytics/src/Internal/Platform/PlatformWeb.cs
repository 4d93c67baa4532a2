using System.Net;

namespace Nokia.Analytics.Internal.Platform
{
    /// <summary>
    /// Pass-through to System.Net.HttpUtility. The null and empty behaviour is that of HttpUtility.
    /// </summary>
    internal class PlatformWeb
    {
        /// <summary>
        /// Encode the URL value
        /// </summary>
        /// <param name="url">URL to be encoded.</param>
        /// <returns>Returns encoded URL</returns>
        public static string UrlEncode(string url)
        {
            return HttpUtility.UrlEncode(url);
        }

        /// <summary>
        /// Decode the URL value
        /// </summary>
        /// <param name="url">EncodedURL to be decoded.</param>
        /// <returns>Returns decoded URL</returns>
        public static string UrlDecode(string url)
        {
            return HttpUtility.UrlDecode(url);
        }

        /// <summary>
        /// Decode the html value
        /// </summary>
        /// <param name="html">Html string to be decoded.</param>
        /// <returns>Returns decoded HTML.</returns>
        public static string HtmlDecode(string html)
        {
            return HttpUtility.HtmlDecode(html);
        }
    }
}
