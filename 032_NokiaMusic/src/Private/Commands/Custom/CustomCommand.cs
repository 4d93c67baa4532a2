/*
 * Lets a caller describe an arbitrary HTTP request by subclassing ExternalRequestBase.
 * CustomCommand reads the verb, content type, URI, body and headers from that object. When the raw
 * string response arrives, it writes the outcome back into the same object and returns it.
 * ExternalRequest must be set before the command runs, because every override dereferences it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Nokia.Music.Commands;
using Nokia.Music.Types;
namespace Nokia.Music.Private.Commands.Custom
{
    #region Custom Request Types
    internal sealed class CustomCommand<TRequest> : RawMusicClientCommand<TRequest> where TRequest : ExternalRequestBase
    {
        internal TRequest ExternalRequest { get; set; }


        internal override string ContentType
        {
            get
            {
                return ExternalRequest.ContentType;
            }
        }

        internal override HttpMethod HttpMethod
        {
            get
            {
                // A new HttpMethod is built from the request's verb string on every read; the verb
                // is "GET" unless a subclass overrides it.
                return new HttpMethod(ExternalRequest.HttpMethod);
            }
        }

        internal override bool ExpectsGarvaToHeader
        {
            get
            {
                return false;
            }
        }

        internal override Uri RawUri
        {
            get
            {
                return ExternalRequest.FullRequestUri;
            }
        }

        internal override string BuildRequestBody()
        {
            return ExternalRequest.BuildRequestBody();
        }

        internal override async Task<Dictionary<string, string>> BuildRequestHeadersAsync()
        {
            var headers = ExternalRequest.RequestHeaders;

            if (OAuth2 != null)
            {
                var oauthHeaders = await OAuth2.CreateHeadersAsync();
                // The merge goes through ToDictionary, which throws if an OAuth header key is
                // already in RequestHeaders. When OAuth2 is null, the request's own headers are
                // sent as given.
                headers = headers.Concat(oauthHeaders).ToDictionary(x => x.Key, x => x.Value);
            }

            return headers;
        }

        internal override TRequest HandleRawResponse(Response<string> rawResponse)
        {
            ExternalRequest.HandleResponseOuter(rawResponse);
            return ExternalRequest;
        }
    }

    /// <summary>
    /// Deriving from Response lets the same object that describes the request also carry its
    /// outcome.
    /// </summary>
    public abstract class ExternalRequestBase : Response
    {
        public abstract Uri FullRequestUri { get; }


        protected abstract void HandleResponse(Response<string> response);

        public Response<string> Response { get; internal set; }

        public virtual string ContentType { get { return null; } }

        public virtual string HttpMethod { get { return "GET"; } }

        public virtual bool IsOAuth2 { get { return false; } }

        /// <summary>
        /// By default a fresh empty dictionary is returned on each access.
        /// </summary>
        public virtual Dictionary<string, string> RequestHeaders { get { return new Dictionary<string, string>(); } }

        /// <summary>
        /// The raw response, status and error body are copied first, so the subclass's
        /// HandleResponse can read them from the instance.
        /// </summary>
        public void HandleResponseOuter(Response<string> response)
        {
            this.Response = response;
            this.StatusCode = response.StatusCode;
            this.ErrorResponseBody = response.ErrorResponseBody;
            this.HandleResponse(response);
        }

        public virtual string BuildRequestBody()
        {
            return null;
        }
    }
    #endregion
}
