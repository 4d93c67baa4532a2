/*
 * Maps a Uri, together with a dictionary of query parameters, to a redirect destination.
 */
using System;
using System.Collections.Generic;

namespace Nokia.Music.Features.Protocol
{
    public interface IUriMapper
    {
        RedirectDestination MapUri(Uri uri, IDictionary<string, string> queryParameters);
    }
}
