using System;

namespace GarvaTo.Droid
{
    public static class WebAddressExtensions
    {
        /// <summary>
        /// True for an absolute http or https address, which a browser can open.
        /// </summary>
        public static bool IsWebAddress(this Uri uri)
        {
            return uri != null && uri.IsAbsoluteUri && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }
}
