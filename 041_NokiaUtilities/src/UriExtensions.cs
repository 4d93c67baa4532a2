namespace Nokia.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;

    /// <summary>
    /// Uri helper methods
    /// </summary>
    public static class UriExtensions
    {
        /// <summary>
        /// Converts any url to a key-pair of querystring keys and values
        /// </summary>
        /// <param name="uri">Url</param>
        /// <returns>String based Dictionary</returns>
        public static IDictionary<string, string> GetQueryString(this Uri uri)
        {
            // A relative Uri has no AbsoluteUri, so its original text is parsed instead.
            var url = uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString;

            // Everything after the first '?' counts as the query, fragment included: "a?x=1#top"
            // gives x = "1#top".
            int qsPos = url.IndexOf("?", StringComparison.InvariantCulture);
            if (qsPos == -1)
            {
                return new Dictionary<string, string>();
            }

            string queryStringText = url.Substring(qsPos + 1);

            string[] keysAndValues = queryStringText.Split('&');
            // Keys and values are URL-decoded. "k", "k=" and "k=a=b" all map to null. A repeated
            // key makes ToDictionary throw.
            IDictionary<string, string> result =
                keysAndValues.Where(x => !string.IsNullOrEmpty(x))
                    .Select(x => x.Split('='))
                    .ToDictionary(
                        x => HttpUtility.UrlDecode(x[0]),
                        x => (x.Length != 2 || string.IsNullOrEmpty(x[1])) ? null : HttpUtility.UrlDecode(x[1]));

            return result;
        }

        /// <summary>
        /// Returns true if a Uri is null or has empty Uri
        /// </summary>
        /// <param name="uri">Uri to test</param>
        /// <returns>True when this is not a valid Uri</returns>
        public static bool IsNullOrEmpty(this Uri uri)
        {
            return uri == null || string.IsNullOrEmpty(uri.OriginalString);
        }
    }
}
