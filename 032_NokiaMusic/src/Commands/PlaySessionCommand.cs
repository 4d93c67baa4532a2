using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Advertising;
using Nokia.Music.Types;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// Starts a play session from seeds or a shared link (POST), or asks for the next page of a
    /// running one (GET with the step reached). Ad-supported sessions carry the advert parameters.
    /// </summary>
    internal sealed class PlaySessionCommand<T> : JsonMusicClientCommand<Response<T>>
    {
        private readonly Func<JObject, Nokia.Music.Internal.IMusicClientSettings, T> _parser;

        public PlaySessionCommand(Func<JObject, Nokia.Music.Internal.IMusicClientSettings, T> parser, bool withAds)
        {
            this._parser = parser;
            this.WithAds = withAds;
        }

        public bool WithAds { get; private set; }

        public string SessionId { get; set; }

        public int Step { get; set; }

        public SeedCollection Seeds { get; set; }

        public string ShareId { get; set; }

        public SoundQuality? SoundQuality { get; set; }

        public bool? IsOffline { get; set; }

        public string Provider { get; set; }

        public AdParams AdvertParams { get; set; }

        internal override HttpMethod HttpMethod
        {
            get { return this.SessionId == null ? HttpMethod.Post : HttpMethod.Get; }
        }

        internal override string ContentType
        {
            get { return ContentTypeJson; }
        }

        internal override bool RequiresCountryCode
        {
            get { return false; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.Append(UserPath.Resolve(this.WithAds ? "users/{user}/adsplaysessions/" : "users/{user}/playsessions/", this.UserId));
            if (this.SessionId != null)
            {
                uri.Append(Uri.EscapeDataString(this.SessionId));
                uri.Append("/");
            }
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(PagingItemsPerPage, this.ItemsPerPage.ToString(CultureInfo.InvariantCulture))
            };
            if (this.SessionId != null)
            {
                queryParams.Add(new KeyValuePair<string, string>("step", this.Step.ToString(CultureInfo.InvariantCulture)));
            }

            if (this.SoundQuality != null)
            {
                queryParams.AddRange(this.SoundQuality.Value.ToServiceQueryString());
            }

            if (this.IsOffline != null)
            {
                queryParams.Add(new KeyValuePair<string, string>("offline", this.IsOffline.Value ? "true" : "false"));
            }

            if (!string.IsNullOrEmpty(this.Provider))
            {
                queryParams.Add(new KeyValuePair<string, string>("provider", this.Provider));
            }

            return queryParams;
        }

        internal override string BuildRequestBody()
        {
            if (this.SessionId != null)
            {
                return null;
            }

            var body = new JObject { { "type", "playsession" } };
            if (!string.IsNullOrEmpty(this.ShareId))
            {
                body.Add("shareid", this.ShareId);
            }
            else if (this.Seeds != null && this.Seeds.Count > 0)
            {
                this.Seeds.WriteTo(body, false);
            }
            else if (!string.IsNullOrEmpty(this.UserId))
            {
                // No seeds (the seeds argument defaults to null): the user's own mix (Play Me), seeded from the user.
                new SeedCollection(Seed.FromUserId(this.UserId)).WriteTo(body, false);
            }
            else
            {
                throw new ArgumentNullException("Seeds", "Seeds or a share id must be supplied");
            }

            if (this.AdvertParams != null)
            {
                var adverts = new JObject();
                this.AdvertParams.WriteTo(adverts);
                body.Add("adparams", adverts);
            }

            return body.ToString(Newtonsoft.Json.Formatting.None);
        }

        internal override Response<T> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ItemResponseHandler(rawResponse, (token, settings) => this._parser((JObject)token, settings));
        }
    }
}
