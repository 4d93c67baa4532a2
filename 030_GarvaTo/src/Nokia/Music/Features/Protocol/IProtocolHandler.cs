/*
 * Maps an incoming Uri to a redirect destination.
 */
using System;

namespace Nokia.Music.Features.Protocol
{
    public interface IProtocolHandler
    {
        RedirectDestination MapUri(Uri uri);
    }
}
