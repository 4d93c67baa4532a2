/*
 * Asks the radio endpoint for a mix seeded by one or more artist names, optionally limited to a
 * set of sound qualities. The single returned item is parsed with Mix.FromJTokenPrivate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Nokia.Music.Private.Types;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Commands
{
    internal class CreateArtistRadioStationCommand : Nokia.Music.Commands.JsonMusicClientCommand<Response<Nokia.Music.Types.Mix>>
    {
        public List<string> ArtistNames { get; set; }

        /// <summary>
        /// List of acceptable qualities, converted internally to the string parameters used in the
        /// query string; this is an 'or' search
        /// </summary>
        public List<SoundQuality> SoundQuality { get; set; }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.AppendFormat("radio/");
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            // An empty list is rejected the same way as null, since the query would then carry no
            // seed artist.
            if (ArtistNames == null || ArtistNames.Count <= 0)
            {
                throw new ArgumentNullException("ArtistNames", "You must set at least one Artist Name");
            }

            // Add Start and Item count parameters
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(PagingStartIndex, "1"),
                new KeyValuePair<string, string>(PagingItemsPerPage, ItemsPerPage.ToString())             
            };

            // Add Artist Names
            queryParams.AddRange(ArtistNames.Select(artist => new KeyValuePair<string, string>("artist", artist)));

            // Add Qualities
            if (SoundQuality != null)
            {
                // Each quality becomes its own "quality" pair holding the lowercased enum name.
                // For example, two artists and one quality give the start index 1, the page size,
                // "artist" twice and then "quality" once.
                queryParams.AddRange(SoundQuality.Select(requiredQuality => new KeyValuePair<string, string>("quality", requiredQuality.ToString().ToLowerInvariant())));
            }

            return queryParams;
        }

        internal override Response<Mix> HandleRawResponse(Response<Newtonsoft.Json.Linq.JObject> rawResponse)
        {
            return ItemResponseHandler(rawResponse, Mix.FromJTokenPrivate);
        }
    }
}
