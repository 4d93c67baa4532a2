/*
 * Sends a prepared HTTP request through a caller-supplied HttpClient and cancellation token, with
 * the send placed behind an interface so its implementation can be substituted.
 */
using System.Threading;
using System.Threading.Tasks;

using HttpClient = System.Net.Http.HttpClient;
using HttpRequestMessage = System.Net.Http.HttpRequestMessage;
using HttpResponseMessage = System.Net.Http.HttpResponseMessage;

namespace Nokia.Music.Internal.Request
{
    public interface IHttpClientRequestProxy
    {
        Task<HttpResponseMessage> SendRequestAsync(HttpClient client, HttpRequestMessage request, CancellationToken activeCancellationToken);
    }
}
