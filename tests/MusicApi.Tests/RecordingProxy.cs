using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Internal.Request;

namespace MusicApi.Tests
{
    /// <summary>
    /// Records each request and its body; answers with Answer when set, else sends it on.
    /// </summary>
    public sealed class RecordingProxy : IHttpClientRequestProxy
    {
        public List<HttpRequestMessage> Requests { get; } = new List<HttpRequestMessage>();

        public List<string> Bodies { get; } = new List<string>();

        public Func<HttpResponseMessage> Answer { get; set; }

        public async Task<HttpResponseMessage> SendRequestAsync(HttpClient client, HttpRequestMessage request, CancellationToken activeCancellationToken)
        {
            this.Requests.Add(request);
            this.Bodies.Add(request.Content == null ? null : await request.Content.ReadAsStringAsync());
            if (this.Answer != null)
            {
                return this.Answer();
            }

            return await client.SendAsync(request, activeCancellationToken);
        }
    }
}
