using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Types.Lyrics;

namespace Nokia.Music.Private.Commands
{
    /// <summary>
    /// Gets the lyrics of an artist's track
    /// </summary>
    internal sealed class GetLyricsCommand : JsonMusicClientCommand<Response<LyricsResponse>>
    {
        /// <summary>
        /// The artist's name
        /// </summary>
        public string Artist { get; set; }

        /// <summary>
        /// The track's duration in milliseconds (the id of the track can be used instead)
        /// </summary>
        public int? Duration { get; set; }

        /// <summary>
        /// The unique identifier of the artist's track
        /// </summary>
        public string EntityId { get; set; }

        /// <summary>
        /// The track's title (the id of the track can be used instead)
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// sent a token to the server if we are logged in. Works around missing DRM credentials for desktop
        /// </summary>
        public bool IsSignedIn { get; set; }

        /// <summary>
        /// path for the lyrics URI
        /// </summary>
        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.AppendFormat("products/lyrics/");
        }

        /// <summary>
        /// Anonymous requests send no headers at all, so that the token is only sent when the user
        /// is signed in.
        /// </summary>
        internal override async Task<Dictionary<string, string>> BuildRequestHeadersAsync()
        {
            if (!this.IsSignedIn)
            {
                return new Dictionary<string, string>();
            }

            return await base.BuildRequestHeadersAsync();
        }

        /// <summary>
        /// Title and artist are required and checked here, when the URI is built; duration and id
        /// are optional extras.
        /// </summary>
        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            if (string.IsNullOrEmpty(this.Title))
            {
                throw new ArgumentNullException("Title", "A title must be supplied");
            }

            if (string.IsNullOrEmpty(this.Artist))
            {
                throw new ArgumentNullException("Artist", "An artist must be supplied");
            }

            List<KeyValuePair<string, string>> queryParams = new List<KeyValuePair<string, string>>() 
            {
                new KeyValuePair<string, string>("artist", this.Artist),
                new KeyValuePair<string, string>("title", this.Title),
            };

            if (this.Duration != null)
            {
                // The duration is sent as plain integer text, e.g. 215000.
                queryParams.Add("duration", this.Duration.ToString());
            }

            if (!string.IsNullOrEmpty(this.EntityId))
            {
                queryParams.Add(ParamId, this.EntityId);
            }

            return queryParams;
        }

        internal override Response<LyricsResponse> HandleRawResponse(Response<Newtonsoft.Json.Linq.JObject> rawResponse)
        {
            if (rawResponse.Succeeded)
            {
                // A missing status code falls through to the error handler.
                if (rawResponse.StatusCode != null)
                {
                    switch (rawResponse.StatusCode.Value)
                    {
                        case HttpStatusCode.OK:
                            if (IsValidContentType(rawResponse))
                            {
                                var response = LyricsResponse.FromJToken(rawResponse.Result);
                                return new Response<LyricsResponse>(rawResponse.StatusCode, response, RequestId);
                            }
                            break;
                        // 404 means there are no lyrics and returns an empty LyricsResponse, not
                        // an error.
                        case HttpStatusCode.NotFound:
                            return new Response<LyricsResponse>(rawResponse.StatusCode, new LyricsResponse(), RequestId);
                    }
                }
            }

            return ItemErrorResponseHandler(rawResponse);
        }

    }
}
