/*
 * Maps a URI to a redirect destination and decodes a URI, both asynchronously.
 */
using System;
using System.Threading.Tasks;

namespace GarvaTo.Features.Protocol
{
    public interface IProtocolHandler
    {
        Task<RedirectDestination> MapUri(Uri uri);
        Task<Uri> DecodeUri(Uri uri);
    }
}
