/*
 * Wraps a single GET that takes a completion option and a cancellation token, and returns a
 * disposable response wrapper.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.Models.Networking
{
    internal interface IHttpClient
    {
        Task<IHttpResponseMessage> GetAsync(
            Uri uri,
            HttpCompletionOption requestFormat,
            CancellationToken token);
    }
}
