using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Internal.Request;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// One request to the music service: what it asks for (path, query, body, headers, method) and
    /// how the answer is turned into a response. Subclasses fill in the parts their call needs.
    /// </summary>
    public abstract class MusicClientCommand
    {
        /// <summary>
        /// Turns one JSON item into a T; settings may be null.
        /// </summary>
        public delegate T JTokenConversionDelegate<T>(JToken item, IMusicClientSettings settings);

        internal const string ContentTypeJson = "application/json";
        internal const string PagingStartIndex = "startindex";
        internal const string PagingItemsPerPage = "itemsperpage";
        internal const string ParamMaxItems = "maxitems";
        internal const string ParamId = "id";
        internal const string ParamLocation = "location";
        internal const string ParamGenre = "genre";
        internal const string ParamSearchTerm = "q";
        internal const string ParamCategory = "category";
        internal const string ParamOrderBy = "orderby";
        internal const string ParamSortOrder = "sortorder";
        internal const string ParamExclusive = "exclusivetag";
        internal const string ArrayNameResults = "items";
        internal const string DefaultBaseApiVersion = "1.x/";

        /// <summary>
        /// The name of the service header every API answer carries.
        /// </summary>
        internal const string ServiceHeaderName = "X-GarvaTo-Api";

        protected MusicClientCommand()
        {
            this.ItemsPerPage = 10;
            this.RequestId = Guid.NewGuid();
        }

        /// <summary>
        /// Name of the list in most list answers.
        /// </summary>
        internal string ArrayNameItems
        {
            get { return "items"; }
        }

        /// <summary>
        /// The id sent with the request and copied into its response.
        /// </summary>
        public Guid RequestId { get; internal set; }

        internal IMusicClientSettings ClientSettings { get; set; }

        internal IApiRequestHandler RequestHandler { get; set; }

        /// <summary>
        /// Supplies the signed-in user's token headers; null for anonymous calls.
        /// </summary>
        internal OAuth2 OAuth2 { get; set; }

        /// <summary>
        /// The signed-in user's id, for paths under users/{id}/.
        /// </summary>
        internal string UserId { get; set; }

        internal int StartIndex { get; set; }

        internal int ItemsPerPage { get; set; }

        /// <summary>
        /// The service host, with transport, ending in a slash. A configured base address that
        /// already names its transport (e.g. http://127.0.0.1:8801) is used as it is.
        /// </summary>
        internal virtual string BaseApiUri
        {
            get
            {
                var baseUrl = this.UseSecureUri && !string.IsNullOrEmpty(this.ClientSettings.SecureApiBaseUrl)
                    ? this.ClientSettings.SecureApiBaseUrl
                    : this.ClientSettings.ApiBaseUrl;
                if (string.IsNullOrEmpty(baseUrl))
                {
                    throw new ApiCredentialsRequiredException("No music service address is configured");
                }

                if (!baseUrl.Contains("://"))
                {
                    baseUrl = (this.UseSecureUri ? "https://" : "http://") + baseUrl;
                }

                return baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
            }
        }

        internal virtual string BaseApiVersion
        {
            get { return DefaultBaseApiVersion; }
        }

        /// <summary>
        /// Calls that carry credentials go to the secure base address.
        /// </summary>
        internal virtual bool UseSecureUri
        {
            get { return false; }
        }

        /// <summary>
        /// A command that knows its whole address (custom requests) returns it here; the others
        /// have theirs built from the base address, version, country and path.
        /// </summary>
        internal virtual Uri RawUri
        {
            get { return null; }
        }

        internal virtual HttpMethod HttpMethod
        {
            get { return HttpMethod.Get; }
        }

        /// <summary>
        /// The content type of the request body, also the type the answer is expected in.
        /// </summary>
        internal virtual string ContentType
        {
            get { return null; }
        }

        internal virtual bool RequiresCountryCode
        {
            get { return true; }
        }

        /// <summary>
        /// Sends the request without a territory in its path.
        /// </summary>
        internal virtual bool UseBlankTerritory
        {
            get { return false; }
        }

        internal virtual bool GzipRequestBody
        {
            get { return false; }
        }

        /// <summary>
        /// Whether the answer must carry the service header; an answer without it came from
        /// something else on the network (a sign-in portal) and counts as a limited network.
        /// </summary>
        internal virtual bool ExpectsGarvaToHeader
        {
            get { return true; }
        }

        internal virtual IJsonProcessor JsonProcessor
        {
            get { return new NamedItemListJsonProcessor(); }
        }

        internal virtual void AppendUriPath(StringBuilder uri)
        {
        }

        internal virtual List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            return null;
        }

        internal virtual string BuildRequestBody()
        {
            return null;
        }

        /// <summary>
        /// The user's token headers when a user is signed in, otherwise none.
        /// </summary>
        internal virtual async Task<Dictionary<string, string>> BuildRequestHeadersAsync()
        {
            if (this.OAuth2 == null)
            {
                return new Dictionary<string, string>();
            }

            return await this.OAuth2.CreateHeadersAsync().ConfigureAwait(false);
        }

        internal List<KeyValuePair<string, string>> GetPagingParams()
        {
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(PagingStartIndex, this.StartIndex.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>(PagingItemsPerPage, this.ItemsPerPage.ToString(CultureInfo.InvariantCulture))
            };
        }

        /// <summary>
        /// An answer is in the expected content type when the command names none, or when the
        /// answer's type starts with the command's (parameters such as charset are ignored).
        /// </summary>
        internal bool IsValidContentType(Response response)
        {
            var expected = this.ContentType;
            if (string.IsNullOrEmpty(expected))
            {
                return true;
            }

            if (string.IsNullOrEmpty(response.ContentType))
            {
                return false;
            }

            var expectedMedia = expected.Split(';')[0].Trim();
            var actualMedia = response.ContentType.Split(';')[0].Trim();
            return string.Equals(expectedMedia, actualMedia, StringComparison.OrdinalIgnoreCase)
                || string.Equals(actualMedia, ContentTypeJson, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The exception a failed answer stands for: the transport's own error, else one chosen
        /// from the status code.
        /// </summary>
        internal static Exception ExceptionFromResponse(Response response)
        {
            if (response.Error != null)
            {
                return response.Error;
            }

            if (response.StatusCode.HasValue)
            {
                switch (response.StatusCode.Value)
                {
                    case HttpStatusCode.Unauthorized:
                    case HttpStatusCode.Forbidden:
                        return new InvalidApiCredentialsException("The music service refused the credentials", null, response.StatusCode);
                }
            }

            return new ApiCallFailedException(response.StatusCode);
        }

        internal Response ErrorResponseHandler<TRaw>(Response<TRaw> rawResponse)
        {
            return CopyHeaderFlag(rawResponse, new Response(rawResponse.StatusCode, ExceptionFromResponse(rawResponse), rawResponse.ErrorResponseBody ?? RawText(rawResponse), this.RequestId, rawResponse.ServerUtcTime));
        }

        internal Response<T> ItemErrorResponseHandler<T>(Response rawResponse)
        {
            return CopyHeaderFlag(rawResponse, new Response<T>(rawResponse.StatusCode, ExceptionFromResponse(rawResponse), rawResponse.ErrorResponseBody ?? RawText(rawResponse), this.RequestId, rawResponse.ServerUtcTime));
        }

        internal ListResponse<T> ListItemErrorResponseHandler<T>(Response rawResponse)
        {
            return CopyHeaderFlag(rawResponse, new ListResponse<T>(rawResponse.StatusCode, ExceptionFromResponse(rawResponse), rawResponse.ErrorResponseBody ?? RawText(rawResponse), this.RequestId, rawResponse.ServerUtcTime));
        }

        /// <summary>
        /// Carries over from the raw answer whether it came from the service.
        /// </summary>
        internal static TResponse CopyHeaderFlag<TResponse>(Response rawResponse, TResponse response) where TResponse : Response
        {
            response.FoundGarvaToHeader = rawResponse.FoundGarvaToHeader;
            return response;
        }

        /// <summary>
        /// Reads a single item from a successful answer in the expected content type.
        /// </summary>
        internal Response<T> ItemResponseHandler<T>(Response<JObject> rawResponse, JTokenConversionDelegate<T> converter)
        {
            if (rawResponse.Succeeded && rawResponse.StatusCode.HasValue && IsSuccessStatus(rawResponse.StatusCode.Value)
                && rawResponse.Result != null && this.IsValidContentType(rawResponse))
            {
                var item = converter(rawResponse.Result, this.ClientSettings);
                return new Response<T>(rawResponse.StatusCode, rawResponse.ContentType, item, this.RequestId) { ServerUtcTime = rawResponse.ServerUtcTime, FoundGarvaToHeader = rawResponse.FoundGarvaToHeader, RawResponse = rawResponse.Result.ToString(Newtonsoft.Json.Formatting.None) };
            }

            return this.ItemErrorResponseHandler<T>(rawResponse);
        }

        /// <summary>
        /// Reads a list named itemsName from a successful answer, with the paging the service
        /// reported next to it (startindex, itemsperpage, total).
        /// </summary>
        internal ListResponse<T> ListItemResponseHandler<T>(Response<JObject> rawResponse, string itemsName, JTokenConversionDelegate<T> converter)
        {
            if (rawResponse.Succeeded && rawResponse.StatusCode.HasValue && IsSuccessStatus(rawResponse.StatusCode.Value)
                && rawResponse.Result != null && this.IsValidContentType(rawResponse))
            {
                var items = this.JsonProcessor.ParseList(rawResponse.Result, itemsName, converter, this.ClientSettings);
                var paging = rawResponse.Result["paging"];
                int? startIndex = null, itemsPerPage = null, total = null;
                if (paging != null && paging.Type == JTokenType.Object)
                {
                    startIndex = paging.Value<int?>(PagingStartIndex);
                    itemsPerPage = paging.Value<int?>(PagingItemsPerPage);
                    total = paging.Value<int?>("total");
                }

                return new ListResponse<T>(rawResponse.StatusCode, items, startIndex, itemsPerPage, total, this.RequestId, rawResponse.ServerUtcTime) { FoundGarvaToHeader = rawResponse.FoundGarvaToHeader };
            }

            return this.ListItemErrorResponseHandler<T>(rawResponse);
        }

        internal static bool IsSuccessStatus(HttpStatusCode statusCode)
        {
            return (int)statusCode >= 200 && (int)statusCode < 300;
        }

        private static string RawText(Response rawResponse)
        {
            var text = rawResponse as Response<string>;
            if (text != null)
            {
                return text.Result;
            }

            var json = rawResponse as Response<JObject>;
            return json != null && json.Result != null ? json.Result.ToString(Newtonsoft.Json.Formatting.None) : null;
        }
    }
}
