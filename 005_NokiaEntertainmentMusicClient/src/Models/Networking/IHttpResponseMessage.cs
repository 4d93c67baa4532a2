/*
 * Exposes the status and content of an HTTP response; being IDisposable, it suits a using block.
 */
using System;
using System.Net;
using System.Net.Http;

namespace Nokia.Entertainment.Music.Client.Models.Networking
{
    internal interface IHttpResponseMessage : IDisposable
    {
        HttpStatusCode StatusCode { get; }

        bool IsSuccessStatusCode { get; }

        HttpContent Content { get; }
    }
}
