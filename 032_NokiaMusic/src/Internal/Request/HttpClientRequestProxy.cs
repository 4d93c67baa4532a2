using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Nokia.Music.Internal.Request
{
    /// <summary>
    /// Sends the request on the given client as it is; the default when no proxy is supplied.
    /// </summary>
    public sealed class HttpClientRequestProxy : IHttpClientRequestProxy
    {
        public Task<HttpResponseMessage> SendRequestAsync(HttpClient client, HttpRequestMessage request, CancellationToken activeCancellationToken)
        {
            return client.SendAsync(request, HttpCompletionOption.ResponseContentRead, activeCancellationToken);
        }
    }
}
