/*
 * Wraps one HttpClient behind IHttpClient and returns each response as an IHttpResponseMessage
 * proxy.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.Models.Networking
{
    internal sealed class HttpClientProxy : IHttpClient
    {
        private const int DefaultTimeoutInSeconds = 120;
        private readonly HttpClient _httpClient;

        public HttpClientProxy()
        {
            // Built once per proxy, with redirects followed automatically and a 120-second timeout
            // that applies to every GetAsync call made through it.
            _httpClient = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true })
            {
                Timeout = TimeSpan.FromSeconds(DefaultTimeoutInSeconds)
            };
        }

        public async Task<IHttpResponseMessage> GetAsync(Uri uri, HttpCompletionOption requestFormat, CancellationToken token)
        {
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            HttpResponseMessage response = await _httpClient.GetAsync(uri, requestFormat, token).ConfigureAwait(false);
            return response == null ? null : new HttpResponseMessageProxy(response);
        }
    }
}
