namespace Nokia.Music.Features.Utilities.TestHelpers
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
     
    using Nokia.Music.Internal.Request;

    #endregion

    /// <summary>
    /// A tool to live test with canned responses.
    /// </summary>
    public class HttpRequestProxyWrapper : IHttpClientRequestProxy
    {
        #region Fields

        /// <summary>
        /// The wrapped http client request proxy.
        /// </summary>
        private readonly IHttpClientRequestProxy _httpClientProxy;

        /// <summary>
        /// A list of response rules to apply when a request is complete.
        /// </summary>
        private readonly List<HttpResponseRules> _responseRules;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpRequestProxyWrapper"/> class.
        /// </summary>
        /// <param name="wrappedProxy">
        /// The wrapped proxy.
        /// </param>
        public HttpRequestProxyWrapper(IHttpClientRequestProxy wrappedProxy = null)
        {
            // The rule list is created before the null check so that rules can be registered even
            // when no proxy is wrapped.
            this._responseRules = new List<HttpResponseRules>();

            if (wrappedProxy == null)
            {
                return;
            }

            this._httpClientProxy = wrappedProxy;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The send request async.
        /// </summary>
        /// <param name="client">
        /// The client.
        /// </param>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <param name="activeCancellationToken">
        /// The active cancellation token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<HttpResponseMessage> SendRequestAsync(
            HttpClient client, HttpRequestMessage request, CancellationToken activeCancellationToken)
        {
            // With no wrapped proxy the request goes straight to the given HttpClient; otherwise
            // the wrapped proxy sends it and the rules run over its response.
            HttpResponseMessage result;
            if (this._httpClientProxy == null)
            {
                result = await client.SendAsync(request, HttpCompletionOption.ResponseContentRead, activeCancellationToken).ConfigureAwait(false);                
            }
            else
            {
                result = await this._httpClientProxy.SendRequestAsync(client, request, activeCancellationToken).ConfigureAwait(false);
            }

            // Rewriting only happens once at least one canned response is registered; with no
            // rules the response passes through untouched.
            if (this._responseRules != null && this._responseRules.Any())
            {
                result = await this.GetModifiedResponseAsync(request, result);
            }

            return result;
        }

        /// <summary>
        /// The register canned response.
        /// </summary>
        /// <param name="requestedResponse">
        /// The requested response.
        /// </param>
        public void RegisterCannedResponse(string requestedResponse)
        {
            this.AddRules(requestedResponse);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The get modified response async.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <param name="result">
        /// The result.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        private async Task<HttpResponseMessage> GetModifiedResponseAsync(HttpRequestMessage request, HttpResponseMessage result)
        {
            // Only the first registered rule whose fragment occurs in the absolute URI is applied,
            // so registering two session rules leaves the second one unused.
            HttpResponseRules httpResponseRule =
                this._responseRules.FirstOrDefault(rule => request.RequestUri.AbsoluteUri.Contains(rule.SchemaForRequest));

            if (httpResponseRule != null)
            {
                // The body is read in full as a string so the substitution can run on the whole
                // text; the original response object is replaced, not changed in place.
                string content = await result.Content.ReadAsStringAsync();
                HttpRequestMessage originalRequest = result.RequestMessage;
                result = this.CreateResponse(httpResponseRule, content, originalRequest);
            }

            return result;
        }

        /// <summary>
        /// The create response.
        /// </summary>
        /// <param name="rules">
        /// The rules.
        /// </param>
        /// <param name="content">
        /// The content.
        /// </param>
        /// <param name="originalRequest">
        /// The original request.
        /// </param>
        /// <returns>
        /// The <see cref="HttpResponseMessage"/>.
        /// </returns>
        private HttpResponseMessage CreateResponse(HttpResponseRules rules, string content, HttpRequestMessage originalRequest)
        {
            // string.Replace changes every occurrence, not just the first. If the marker never
            // occurs, the body comes back unchanged but still wrapped as a new response.
            string text = content.Replace(rules.SubstringToReplaceInRequest, rules.NewSubstringForRequest);

            // The new response is always 200 OK with a UTF-8 JSON body, whatever status the real
            // call returned, and it keeps the original request attached.
            HttpResponseMessage responseMessage = new HttpResponseMessage(HttpStatusCode.OK)
            {
                RequestMessage = originalRequest,
                Content = new StringContent(text, Encoding.UTF8, "application/json")
            };

            // This header lets a reader of the response tell that it was rewritten here rather
            // than returned as is.
            responseMessage.Headers.Add("X-GarvaTo", "1");

            return responseMessage;
        }

        /// <summary>
        /// The add rules.
        /// </summary>
        /// <param name="requestedResponse">
        /// The requested response.
        /// </param>
        private void AddRules(string requestedResponse)
        {
            // Unknown names fall through the switch silently and add no rule. Every case matches
            // the same "/mix/sessions/" requests and differs only in what text is swapped.
            switch (requestedResponse)
            {
                case "EMPTY_AUDIO_AD":
                        this._responseRules.Add(new HttpResponseRules
                        {
                            SchemaForRequest = "/mix/sessions/",
                            SubstringToReplaceInRequest = HttpTestResponses.StartOfPlaylistItems,
                            NewSubstringForRequest = HttpTestResponses.StartOfPlaylistItemsWithEmptyAd
                        });
                        break;
                case "AUDIO_AD":
                        this._responseRules.Add(new HttpResponseRules
                        {
                            SchemaForRequest = "/mix/sessions/",
                            SubstringToReplaceInRequest = HttpTestResponses.StartOfPlaylistItems,
                            NewSubstringForRequest = HttpTestResponses.StartOfPlaylistItemsWithAd
                        });
                    break;
                // Unlike the other cases, this one keys on the end of a track object, so the ad is
                // inserted after every track in the list, not only at the start.
                case "AUDIO_AD_MIDDLE":
                    this._responseRules.Add(new HttpResponseRules
                    {
                        SchemaForRequest = "/mix/sessions/",
                        SubstringToReplaceInRequest = HttpTestResponses.EndOfTrack,
                        NewSubstringForRequest = HttpTestResponses.PlaylistWithAd
                    });
                    break;
                case "AUDIO_AD_NO_ART":
                    this._responseRules.Add(new HttpResponseRules
                    {
                        SchemaForRequest = "/mix/sessions/",
                        SubstringToReplaceInRequest = HttpTestResponses.StartOfPlaylistItems,
                        NewSubstringForRequest = HttpTestResponses.StartOfPlaylistItemsWithAdNoArt
                    });
                    break;
            }
        }

        /// <summary>
        /// The clear canned responses.
        /// </summary>
        public void ClearCannedResponses()
        {
            if (this._responseRules == null)
            {
                return;
            }

            this._responseRules.Clear();
        }

        #endregion
    }
}
