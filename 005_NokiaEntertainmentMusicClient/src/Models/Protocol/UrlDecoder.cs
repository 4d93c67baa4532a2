/*
 * Parses a URI's query string into a name-to-value dictionary with the Windows form-URL decoder,
 * and returns an empty dictionary when the URI has no query.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Nokia.Music.Features.Protocol;

using Windows.Foundation;

namespace Nokia.Entertainment.Music.Client.Models.Protocol
{
    internal sealed class UrlDecoder : IUrlDecoder
    {
        public Dictionary<string, string> UriToQueryDictionary(Uri uri)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(uri.Query))
            {
                WwwFormUrlDecoder decoder = new WwwFormUrlDecoder(uri.Query);
                // A repeated name such as "?a=1&a=2" makes ToDictionary throw an
                // ArgumentException.
                dictionary = decoder.ToDictionary(q => q.Name, q => q.Value);
            }

            return dictionary;
        }
    }
}
