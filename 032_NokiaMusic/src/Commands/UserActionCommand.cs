using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// A call under the signed-in user's path that sends a JSON body (or none) and whose answer
    /// only needs to succeed, or carries one value read by Converter.
    /// </summary>
    internal sealed class UserActionCommand<T> : JsonMusicClientCommand<Response<T>>
    {
        private readonly HttpMethod _method;
        private readonly string _path;

        public UserActionCommand(HttpMethod method, string path, JTokenConversionDelegate<T> converter)
        {
            this._method = method;
            this._path = path;
            this.Converter = converter;
            this.QueryParams = new List<KeyValuePair<string, string>>();
            this.Headers = new Dictionary<string, string>();
        }

        internal JTokenConversionDelegate<T> Converter { get; private set; }

        internal JObject Body { get; set; }

        internal List<KeyValuePair<string, string>> QueryParams { get; private set; }

        /// <summary>
        /// Headers sent instead of the user's own (e.g. another user's token).
        /// </summary>
        internal Dictionary<string, string> Headers { get; private set; }

        /// <summary>
        /// The value of a successful answer with no body (204).
        /// </summary>
        internal T EmptyResult { get; set; }

        internal override HttpMethod HttpMethod
        {
            get { return this._method; }
        }

        internal override string ContentType
        {
            get { return this.Body == null ? null : ContentTypeJson; }
        }

        internal override bool RequiresCountryCode
        {
            get { return false; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.Append(UserPath.Resolve(this._path, this.UserId));
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            return this.QueryParams;
        }

        internal override string BuildRequestBody()
        {
            return this.Body == null ? null : this.Body.ToString(Newtonsoft.Json.Formatting.None);
        }

        internal override async Task<Dictionary<string, string>> BuildRequestHeadersAsync()
        {
            if (this.Headers.Count > 0)
            {
                return this.Headers;
            }

            return await base.BuildRequestHeadersAsync().ConfigureAwait(false);
        }

        internal override Response<T> HandleRawResponse(Response<JObject> rawResponse)
        {
            if (rawResponse.Succeeded && rawResponse.StatusCode.HasValue && IsSuccessStatus(rawResponse.StatusCode.Value))
            {
                var result = rawResponse.Result == null || this.Converter == null
                    ? this.EmptyResult
                    : this.Converter(rawResponse.Result, this.ClientSettings);
                return new Response<T>(rawResponse.StatusCode, rawResponse.ContentType, result, this.RequestId);
            }

            return this.ItemErrorResponseHandler(rawResponse);
        }
    }
}
