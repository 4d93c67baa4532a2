/*
 * Test helper that sits in the HTTP request path and can rewrite responses. It sends each request
 * through a wrapped proxy, or straight through HttpClient when none is given. When canned
 * responses are registered, it then replaces the body of a matching response.
 * RegisterCannedResponse adds rewrite rules by name and ClearCannedResponses removes them; a rule
 * applies to every later request until it is cleared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Nokia.Music.Internal.Request;

namespace GarvaTo.Features.Utilities.TestHelpers
{
    public class HttpRequestProxyWrapper : IHttpClientRequestProxy
    {
        private readonly IHttpClientRequestProxy _httpClientProxy;
        private readonly List<HttpResponseRules> _responseRules;
 
        /// <summary>
        /// With no wrapped proxy, _httpClientProxy stays null and requests go directly to
        /// client.SendAsync.
        /// </summary>
        public HttpRequestProxyWrapper(IHttpClientRequestProxy wrappedProxy = null)
        {
            this._responseRules = new List<HttpResponseRules>();
            if (wrappedProxy == null)
            {
                return;
            }

            this._httpClientProxy = wrappedProxy;
        }

        public async Task<HttpResponseMessage> SendRequestAsync(HttpClient client, HttpRequestMessage request, System.Threading.CancellationToken activeCancellationToken)
        {
            // The direct path waits for the whole response body (ResponseContentRead), so the
            // later rewrite can read that body as a string.
            var result = this._httpClientProxy == null 
                ? await client.SendAsync(request, HttpCompletionOption.ResponseContentRead, activeCancellationToken).ConfigureAwait(false) 
                : await this._httpClientProxy.SendRequestAsync(client, request, activeCancellationToken).ConfigureAwait(false);

            if (this._responseRules != null && this._responseRules.Any())
            {
                result = await this.GetModifiedResponseAsync(request, result);
            }

            return result;
        }

        public void RegisterCannedResponse(string requestedResponse)
        {
            this.AddRules(requestedResponse);
        }

        private async Task<HttpResponseMessage> GetModifiedResponseAsync(HttpRequestMessage request, HttpResponseMessage result)
        {
            // Only the first rule, in registration order, whose SchemaForRequest appears anywhere
            // in the request's absolute URI is applied; later rules with the same match text are
            // never reached.
            var httpResponseRule = this._responseRules.FirstOrDefault(httpResponseRule1 => request.RequestUri.AbsoluteUri.Contains(httpResponseRule1.SchemaForRequest));
            if (httpResponseRule != null)
            {
                var content = await result.Content.ReadAsStringAsync();
                // The response's own RequestMessage is carried over to the replacement response.
                result = this.CreateResponse(httpResponseRule, content, result.RequestMessage);
            }

            return result;
        }

        private HttpResponseMessage CreateResponse(HttpResponseRules rules, string content, HttpRequestMessage originalRequest)
        {
            // string.Replace changes every occurrence of the search text, not just the first one.
            var newContent = content.Replace(rules.SubstringToReplaceInRequest, rules.NewSubstringForRequest);
            // The replacement is always 200 OK with a UTF-8 JSON body, whatever status the real
            // response had, and none of the original headers are copied.
            var result = new HttpResponseMessage(HttpStatusCode.OK)
            {
                RequestMessage = originalRequest,
                Content = new StringContent(newContent, System.Text.Encoding.UTF8, "application/json")
            };
            // Every rewritten response carries this extra header, with value 1.
            result.Headers.Add("X-GarvaTo", "1");
            return result;
        }

        private void AddRules(string requestedResponse)
        {
            // A name not listed here adds no rule, and registering the same name twice adds a
            // duplicate rule that the first-match lookup never reaches.
            switch (requestedResponse)
            {
                case "EMPTY_AUDIO_AD":
                    this._responseRules.Add(new HttpResponseRules { SchemaForRequest = "/mix/sessions/", SubstringToReplaceInRequest = HttpTestResponses.StartOfPlaylistItems
                        , 
                        NewSubstringForRequest = HttpTestResponses.StartOfPlaylistItemsWithEmptyAd 
                    });
                    break; 
                case "AUDIO_AD":
                    this._responseRules.Add(new HttpResponseRules { SchemaForRequest = "/mix/sessions/", SubstringToReplaceInRequest = HttpTestResponses.StartOfPlaylistItems, NewSubstringForRequest = HttpTestResponses.StartOfPlaylistItemsWithAd });
                    break;
                case "AUDIO_AD_MIDDLE":
                    this._responseRules.Add(new HttpResponseRules { SchemaForRequest = "/mix/sessions/", SubstringToReplaceInRequest = HttpTestResponses.EndOfTrack, NewSubstringForRequest = HttpTestResponses.PlaylistWithAd });
                    break;
                case "AUDIO_AD_NO_ART":
                    this._responseRules.Add(new HttpResponseRules { SchemaForRequest = "/mix/sessions/", SubstringToReplaceInRequest = HttpTestResponses.StartOfPlaylistItems, NewSubstringForRequest = HttpTestResponses.StartOfPlaylistItemsWithAdNoArt });
                    break;
            }
        }

        public void ClearCannedResponses()
        {
            if (this._responseRules == null)
            {
                return;
            }

            this._responseRules.Clear();
        }
    }
}
