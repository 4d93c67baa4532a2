using System;
using GarvaTo.Features.ClientSpecific;

namespace GarvaTo.Features.Extensions
{
    public static class UriExtensions
    {
        /// <summary>
        /// Turns an app-relative address of a stored file (artwork saved for offline use) into the
        /// full native address; absolute addresses (web or already native) are returned as they are.
        /// </summary>
        public static Uri ConvertToFullNativeUri(this Uri uri, IFileOperations fileOperations)
        {
            if (uri == null || uri.IsAbsoluteUri || fileOperations == null)
            {
                return uri;
            }

            return fileOperations.CreateFullNativeUri(uri.OriginalString);
        }

        /// <summary>
        /// The value of a query parameter, or null when the query has none of that name.
        /// </summary>
        public static string GetQueryString(this Uri uri, string name)
        {
            string value;
            return uri != null && new Protocol.UrlDecoder().UriToQueryDictionary(uri).TryGetValue(name, out value) ? value : null;
        }

        /// <summary>
        /// Whether the path (or the host) of an absolute URI contains the text, ignoring case.
        /// </summary>
        public static bool PathContains(this Uri uri, string text)
        {
            return uri != null && uri.IsAbsoluteUri && uri.AbsolutePath.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static bool HostContains(this Uri uri, string text)
        {
            return uri != null && uri.IsAbsoluteUri && uri.Host.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
