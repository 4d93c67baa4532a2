using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Private.Types.Media;

namespace Nokia.Music.Private.Commands.Media
{
    /// <summary>
    /// Asks for stream or download addresses of the given tracks in the given quality (one "id"
    /// parameter per track).
    /// </summary>
    internal sealed class GetMediaLinksCommand : JsonMusicClientCommand<Response<MediaLinksResponse>>
    {
        public SoundQuality Quality { get; set; }

        public string[] Ids { get; set; }

        internal override bool RequiresCountryCode
        {
            get { return false; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.Append(UserPath.Resolve("users/{user}/medialinks/", this.UserId));
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            if (this.Ids == null || this.Ids.Length == 0)
            {
                throw new ArgumentNullException("Ids", "At least one track id must be supplied");
            }

            var queryParams = this.Ids.Select(id => new KeyValuePair<string, string>(ParamId, id)).ToList();
            queryParams.AddRange(this.Quality.ToServiceQueryString());
            return queryParams;
        }

        internal override Response<MediaLinksResponse> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ItemResponseHandler(rawResponse, (token, settings) => MediaLinksResponse.FromJToken(token));
        }
    }
}
