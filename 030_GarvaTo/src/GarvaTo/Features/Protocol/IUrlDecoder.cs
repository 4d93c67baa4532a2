/*
 * Splits a URI into a query dictionary and decodes URIs asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarvaTo.Features.Protocol
{
    public interface IUrlDecoder
    {
        Dictionary<string, string> UriToQueryDictionary(Uri uri);
        Task<Uri> DecodeUri(Uri uri);
    }
}
