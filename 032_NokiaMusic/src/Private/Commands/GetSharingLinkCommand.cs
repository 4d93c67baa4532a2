namespace Nokia.Music.Private.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using Nokia.Music.Private.Types.Sharing;
    using Nokia.Music.Types;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Access a song's sharing link
    /// </summary>
    internal sealed class GetSharingLinkCommand : Nokia.Music.Commands.JsonMusicClientCommand<Response<GetSharingLinkResponse>>
    {
        /// <summary>
        /// Exposed as a constant so the ContentType override and any code checking this request can
        /// share one value.
        /// </summary>
        internal const string ExpectedRequestContentType = "application/vnd.nokia.ent.linkdata+json";

        /// <summary>
        /// Gets or sets the seed.
        /// </summary>
        /// <value>
        /// The seed.
        /// </value>
        public SeedCollection Seeds { get; set; }

        /// <summary>
        /// Gets or sets the product.
        /// </summary>
        /// <value>
        /// The product.
        /// </value>
        public string ProductId { get; set; }

        /// <summary>
        /// Gets or sets the client dev value.
        /// </summary>
        /// <value>
        /// The client dev value.
        /// </value>
        public string ClientDevValue { get; set; }

        /// <summary>
        /// Gets or sets the client dev key.
        /// </summary>
        /// <value>
        /// The client dev key.
        /// </value>
        public string ClientDevKey { get; set; }

        /// <summary>
        /// Gets this command's request content type, if required.  Return null if the command does not need to include a Content-Type header.
        /// </summary>
        internal override string ContentType
        {
            get { return GetSharingLinkCommand.ExpectedRequestContentType; }
        }

        /// <summary>
        /// Gets the method this uri content should be posted with.
        /// </summary>
        /// <value>
        /// The HTTP method.
        /// </value>
        internal override HttpMethod HttpMethod
        {
            get { return HttpMethod.Post; }
        }

        /// <summary>
        /// Appends the URI path.
        /// </summary>
        /// <param name="uri">The URI path to modify.</param>
        internal override void AppendUriPath(StringBuilder uri)
        {
            // UserId is not validated, so a missing user produces "users//links/".
            uri.AppendFormat("users/{0}/links/", this.UserId);
        }

        /// <summary>
        /// Builds the query string params.
        /// </summary>
        /// <returns>A list of query string parameters</returns>
        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            // The dev key and value are sent as a single query pair only when both are present;
            // one without the other sends nothing.
            if (!String.IsNullOrEmpty(this.ClientDevKey) && !String.IsNullOrEmpty(this.ClientDevValue))
            {
                // The key itself is the parameter name, so ClientDevKey "dev" with value "1" adds
                // "dev=1".
                return new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(this.ClientDevKey, this.ClientDevValue) };
            }

            return null;
        }

        /// <summary>
        /// Builds the request body.
        /// </summary>
        /// <returns>The request body.</returns>
        internal override string BuildRequestBody()
        {
            // The body always starts with type "linkdata", and the seeds are written into this
            // same object afterwards.
            var entityBody = new JObject { { "type", new JValue("linkdata") } };

            // Seeds must be set; a null SeedCollection throws here.
            this.Seeds.WriteTo(entityBody, true);
            // Whitespace-only product ids are treated as absent, so no "product" object is sent.
            if (!string.IsNullOrWhiteSpace(this.ProductId))
            {
                entityBody.Add(
                    "product",
                    new JObject
                        {
                            { ParamId, new JValue(this.ProductId) }
                        });
            }

            // Serialised without indentation to keep the request body compact.
            return entityBody.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// Handles the response.
        /// </summary>
        /// <param name="rawResponse">The raw response.</param>
        /// <returns>The processed response</returns>
        internal override Response<GetSharingLinkResponse> HandleRawResponse(Response<Newtonsoft.Json.Linq.JObject> rawResponse)
        {
            // Only a 201 Created with the expected content type yields a result; anything else
            // falls through to the error handler.
            if (rawResponse.Succeeded && rawResponse.StatusCode.HasValue)
            {
                switch (rawResponse.StatusCode.Value)
                {
                    case HttpStatusCode.Created:
                        if (this.IsValidContentType(rawResponse))
                        {
                            return new Response<GetSharingLinkResponse>(rawResponse.StatusCode, GetSharingLinkResponse.FromJToken(rawResponse.Result), this.RequestId);
                        }
                        // A 201 with an unexpected content type is treated as an error, not as
                        // success.
                        break;
                }
            }

            return this.ItemErrorResponseHandler(rawResponse);
        }
    }
}
