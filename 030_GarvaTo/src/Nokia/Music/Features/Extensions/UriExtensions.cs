namespace Nokia.Music.Features.Extensions
{
    using System;
    using Nokia.Music.Features.Protocol;

    /// <summary>
    /// Reading the query of a URI.
    /// </summary>
    public static class UriExtensions
    {
        /// <summary>
        /// Gets the decoded value of a query parameter; null when the URI has no such parameter.
        /// </summary>
        public static string GetQueryString(this Uri uri, string name)
        {
            string value;
            return new UrlDecoder().UriToQueryDictionary(uri).TryGetValue(name, out value) ? value : null;
        }
    }
}
