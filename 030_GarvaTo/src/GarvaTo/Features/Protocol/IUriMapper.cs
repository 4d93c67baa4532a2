/*
 * Maps a URI and its query dictionary to a redirect destination synchronously.
 */
using System;
using System.Collections.Generic;

namespace GarvaTo.Features.Protocol
{
    public interface IUriMapper
    {
        RedirectDestination MapUri(Uri uri, IDictionary<string, string> queryParameters);
    }
}
