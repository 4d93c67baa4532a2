/*
 * Holds one batch of radio songs with the time it was downloaded, and converts it to and from JSON
 * using Json.NET. FromJToken reads an object with a "Songs" array and a "DateDownloaded" value,
 * and builds a Product for each entry from a selected set of fields. Serialise writes the same two
 * keys, and each song omits null and default-valued properties. After a round trip, only the
 * fields that FromJToken reads come back populated.
 */
using System;
using Nokia.Music.Features.Extensions;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Music.Types;

namespace Nokia.Media.AudioAgent.Core.Models.Radio
{
    public class SongData
    {
        public IList<Product> Songs { get; set; }

        public DateTime DateDownloaded { get; set; }

        /// <summary>
        /// Returns null for a null token. Otherwise callers pass a JObject, because the as-cast
        /// result is used without a check.
        /// </summary>
        public static SongData FromJToken(JToken json)
        {
            if (json == null)
            {
                return null;
            }

            // Missing or empty strings become null instead of a Uri. RelativeOrAbsolute accepts
            // relative paths as well as absolute ones.
            Func<string, Uri> toUriIfNotNull = (text) => string.IsNullOrEmpty(text) ? null : new Uri(text, UriKind.RelativeOrAbsolute);

            // TakenFrom is the only nested product that is deserialised whole, through ToObject,
            // and it stays null when SelectToken finds nothing.
            Func<JToken, Product> safeProduct = (token) => token == null ? null : token.ToObject<Product>();

            var jsonObject = json as JObject;
            var songs = jsonObject.GetValue("Songs") as JArray;
            // Duration is read as int?, so a missing value stays null. Each performer keeps only
            // its Id and Name.
            var products = songs
                .SelectSafe(song => new Product
                {
                    Id = song.Value<string>("Id"),
                    Name = song.Value<string>("Name"),
                    HighQualitySource = toUriIfNotNull(song.Value<string>("HighQualitySource")),
                    StandardSource = toUriIfNotNull(song.Value<string>("StandardSource")),
                    ParentalAdvisory = song.Value<bool>("ParentalAdvisory"),
                    TakenFrom = safeProduct(song.SelectToken("TakenFrom")),
                    Duration = song.Value<int?>("Duration"),
                    StationTrackIndex = song.Value<int>("StationTrackIndex"),
                    Performers = song.SelectToken("Performers").SelectSafe(perf => new Artist()
                    {
                        Id = perf.Value<string>("Id"),
                        Name = perf.Value<string>("Name"),
                    })
                        .ToArray(),
                    Thumb200Uri = toUriIfNotNull(song.Value<string>("Thumb200Uri"))
                })
                .ToList();

            return new SongData
            {
                DateDownloaded = jsonObject.Value<DateTime>("DateDownloaded"),
                Songs = products,
            };
        }

        /// <summary>
        /// This serialiser is shared by every Serialise call. Null properties and properties equal
        /// to their type's default are left out, so a false ParentalAdvisory or a null Duration is
        /// not written.
        /// </summary>
        private static readonly JsonSerializer minimalSerialiser = JsonSerializer.Create(new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore,
        });
        /// <summary>
        /// Produces {"DateDownloaded": ..., "Songs": [...]}, which is the shape FromJToken reads
        /// back.
        /// </summary>
        public JToken Serialise()
        {
            var root = new JObject();
            var songArray = new JArray();

            foreach (var song in Songs.SelectSafe(s => JToken.FromObject(s, minimalSerialiser)))
            {
                songArray.Add(song);
            }

            root.Add("DateDownloaded", DateDownloaded);
            root.Add("Songs", songArray);

            return root;
        }
    }
}
