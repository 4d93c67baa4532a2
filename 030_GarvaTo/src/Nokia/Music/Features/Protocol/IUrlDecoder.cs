/*
 * Turns a Uri into a dictionary of query strings.
 */
using System.Collections.Generic;

namespace Nokia.Music.Features.Protocol
{
    public interface IUrlDecoder
    {
        Dictionary<string, string> UriToQueryDictionary(System.Uri uri);
    }
}
