namespace Nokia.Music.Private.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using Nokia.Music.Internal;
    using Nokia.Music.Internal.Parsing;
    using Nokia.Music.Private.Types.ClientLogs;
    using Nokia.Music.Types;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Uploads client log items to the log service.
    /// </summary>
    internal class UploadClientLogsCommand : Nokia.Music.Commands.RawMusicClientCommand<Response<string>>
    {
        /// <summary>
        /// Gets or sets the client log items.
        /// </summary>
        /// <value>
        /// The client log items.
        /// </value>
        public IEnumerable<ClientLogItem> ClientLogItems { get; set; }

        /// <summary>
        /// Gets the method this uri content should be posted with.
        /// </summary>
        internal override HttpMethod HttpMethod { get { return HttpMethod.Post; } }

        internal override string ContentType
        {
            get { return "application/vnd.nokia.ent.clientlog+json"; }
        }

        internal override bool RequiresCountryCode
        {
            // The log endpoint takes no country code.
            get { return false; } // per client spec of client log api
        }

        internal override string BaseApiUri
        {
            get
            {
                // The host is derived from the main API URI by replacing "sapi." with "log."; if
                // the base URI lacks "sapi." it is unchanged.
                return base.BaseApiUri.Replace("sapi.", "log.");
            }
        }

        internal override bool ExpectsGarvaToHeader
        {
            // The log endpoint is not expected to return the service header, so its absence is not
            // treated as a failure.
            get { return false; } // per client spec of client log api
        }

        internal override void AppendUriPath(System.Text.StringBuilder uri)
        {
            uri.AppendFormat("logs/");
        }

        internal override string BuildRequestBody()
        {
            // ClientLogItems must be non-null; an empty sequence sends an empty array.
            var body = new JObject
                {
                    {
                        this.ArrayNameItems,
                        new JArray
                                { 
                                    this.ClientLogItems.Select(x => x.ToJToken())
                                }
                    }
                };

            return body.ToString();
        }

        internal override Response<string> HandleRawResponse(Response<string> rawResponse)
        {
            // Success requires a 201 with a non-null body; any other outcome goes to the error
            // handler.
            if (rawResponse.Succeeded && rawResponse.StatusCode == HttpStatusCode.Created && rawResponse.Result != null)
            {
                // Return a successful response
                return new Response<string>(rawResponse.StatusCode, rawResponse.Result, this.RequestId);
            }

            return this.ItemErrorResponseHandler(rawResponse);
        }
    }
}
