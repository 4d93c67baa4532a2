using System.Collections.Generic;
using System.Net;
using System.Text;
using Nokia.Music.Commands;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Types.Update;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;

namespace Nokia.Music.Private.Commands
{
    /// <summary>
    /// Takes the current version of client as parameter and returns a list of available client versions.
    /// </summary>
    internal sealed class GetClientVersionsCommand : JsonMusicClientCommand<ListResponse<ClientVersion>>
    {
        /// <summary>
        /// Gets or sets the current version.
        /// </summary>
        /// <value>
        /// The current version.
        /// </value>
        public string CurrentVersion { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        public string Language { get; set; }

        /// <summary>
        /// A new processor is created on each access; versions arrive as properties, not as an
        /// array.
        /// </summary>
        internal override IJsonProcessor JsonProcessor
        {
            get { return new PropertyListJsonProcessor(); }
        }
        /// <summary>
        /// path for the update version URI
        /// </summary>
        internal override void AppendUriPath(StringBuilder uri)
        {
            // The client id is put unescaped into the path; a null id gives "clients//versions/".
            uri.AppendFormat("clients/{0}/versions/", ClientSettings.ClientId);
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var queryParams = new List<KeyValuePair<string, string>>();

            // Null values are passed through unchanged.
            queryParams.Add("lang", Language);
            queryParams.Add("version", CurrentVersion);

            return queryParams;
        }

        internal override ListResponse<ClientVersion> HandleRawResponse(Response<JObject> rawResponse)
        {
            // 200 with valid content parses the versions; 204 means no updates and gives an empty
            // list rather than an error. Everything else, including 200 with a wrong content type,
            // goes to the error handler.
            if (rawResponse.Succeeded)
            {
                switch (rawResponse.StatusCode)
                {
                    case HttpStatusCode.OK:
                        if (IsValidContentType(rawResponse))
                        {
                            var versions = JsonProcessor.ParseList<ClientVersion>(rawResponse.Result, null, ClientVersion.FromJToken, this.ClientSettings);
                            return new ListResponse<ClientVersion>(rawResponse.StatusCode, versions, null, null, null, RequestId, null);
                        }
                        break;
                    case HttpStatusCode.NoContent:
                        return new ListResponse<ClientVersion>(rawResponse.StatusCode, new List<ClientVersion>(), null, null, null, RequestId, null);
                }
            }

            return ListItemErrorResponseHandler(rawResponse);
        }
    }
}
