namespace Nokia.Service.Media.Types.Radio
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Newtonsoft.Json.Linq;
    using Nokia.Service.Media.Types.Nmu;

    /// <summary>
    /// Creates radio stations and their tracks from JSON.
    /// </summary>
    public static class RadioStationFactory
    {
        /// <summary>
        /// Link relations are compared by exact string equality with each track link's "rel".
        /// </summary>
        private const string PremiumStreamUriLinkRelation = "http://api.ent.example/rel/premstream";

        private const string StreamUriLinkRelation = "http://api.ent.example/rel/stream";

        /// <summary>
        /// Creates a radio station for the specified source type.
        /// </summary>
        /// <param name="json">The json object.</param>
        /// <param name="radioStationType">Type of the source.</param>
        /// <param name="storeRequiresParentalAdvisory">if explicit content restricted <c>true</c> else <c>false</c>.</param>
        /// <param name="fillLevel">The level of data to populate on the created item.</param>
        /// <returns>An appropriate <see cref="IRadioStation"/>.</returns>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "Null json contravenes the pre-condition.")]
        public static IRadioStation Create(JToken json, MusicSourceType radioStationType, bool storeRequiresParentalAdvisory, DataFillLevel fillLevel = DataFillLevel.Minimal)
        {
            if (json == null)
            {
                return null;
            }

            // Every level other than Minimal gives the full build, with tracks and the restriction
            // message.
            if (fillLevel != DataFillLevel.Minimal)
            {
                return CreateFull(json, radioStationType, storeRequiresParentalAdvisory);
            }

            return CreateMinimal(json, radioStationType, storeRequiresParentalAdvisory);
        }

        /// <summary>
        /// Creates a radio station for the specified source type filling all details.
        /// </summary>
        /// <param name="json">The json object.</param>
        /// <param name="radioStationType">Type of the source.</param>
        /// <param name="storeRequiresParentalAdvisory">if explicit content restricted <c>true</c> else <c>false</c>.</param>
        /// <returns>An appropriate <see cref="IRadioStation"/> that is fully filled.</returns>
        private static IRadioStation CreateFull(JToken json, MusicSourceType radioStationType, bool storeRequiresParentalAdvisory)
        {
            // The base is built first, so the type check and its exception run before any track is
            // parsed.
            var radioStation = CreateMinimal(json, radioStationType, storeRequiresParentalAdvisory);

            JArray itemsArray = json.Value<JArray>("items");
            if (itemsArray != null)
            {
                foreach (var item in itemsArray)
                {
                    // Tracks are added in JSON order; no sorting by stationtrackindex is done.
                    radioStation.RadioTracks.Add(CreateTrack(item, storeRequiresParentalAdvisory));
                }
            }

            radioStation.StreamingRestricted = json.Value<bool>("streamingrestricted");
            // The message is read only for restricted stations; otherwise MessageText and InfoUrl
            // stay null.
            if (radioStation.StreamingRestricted)
            {
                var messageToken = json.Value<JToken>("message");
                if (messageToken != null)
                {
                    radioStation.MessageText = messageToken.Value<string>("text");
                    var infourl = messageToken.Value<string>("infourl");
                    if (!string.IsNullOrEmpty(infourl))
                    {
                        // This Uri constructor needs an absolute URL and throws on a relative one.
                        radioStation.InfoUrl = new Uri(infourl);
                    }
                }
            }

            return radioStation;
        }

        /// <summary>
        /// Creates a radio station for the specified source type.
        /// </summary>
        /// <param name="json">The json object.</param>
        /// <param name="radioStationType">Type of the source.</param>
        /// <param name="storeRequiresParentalAdvisory">if explicit content restricted <c>true</c> else <c>false</c>.</param>
        /// <returns>An appropriate <see cref="IRadioStation"/> that is not filled but defaults used.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is resolved... it's just method chaining spread over lines.")]
        private static IRadioStation CreateMinimal(JToken json, MusicSourceType radioStationType, bool storeRequiresParentalAdvisory)
        {
            // Without a thumbnails object the artwork stays an empty string; with one, missing
            // sizes become null.
            string image50x50 = string.Empty;
            string image100x100 = string.Empty;
            string image200x200 = string.Empty;

            var thumbnails = json.SelectToken("thumbnails");
            if (thumbnails != null)
            {
                image50x50 = thumbnails.Value<string>("50x50");
                image100x100 = thumbnails.Value<string>("100x100");
                image200x200 = thumbnails.Value<string>("200x200");
            }

            string id = json.Value<string>("id");
            string name = json.Value<string>("name");
            string description = json.Value<string>("description");

            IRadioStation station;
            // Only Discovery and Artist are supported, so PlayMe and Preview throw here.
            switch (radioStationType)
            {
                case MusicSourceType.Discovery:
                    // Both branches set the parsed id on the created station.
                    station = new GarvaToStation { Id = id };
                    break;
                case MusicSourceType.Artist:
                    station = new CreateRadioStation { Id = id };
                    break;
                default:
                {
                    string message = string.Format("Unable to create type {0}", radioStationType);
                    throw new InvalidOperationException(message);
                }
            }

            station.Name = name;
            station.Description = description;
            var paging = json.Value<JToken>("paging");
            // "paging.total" takes precedence over "numbertracks". If paging exists without total,
            // the count is 0.
            station.TrackCount = paging != null ? paging.Value<int>("total") : json.Value<int>("numbertracks");
            station.Artwork50x50 = image50x50;
            station.Artwork100x100 = image100x100;
            station.Artwork200x200 = image200x200;
            // Explicit content is flagged only when both the item and the store require it.
            station.ParentalAdvisory = json.Value<bool>("parentaladvisory") && storeRequiresParentalAdvisory;

            return station;
        }

        /// <summary>
        /// Creates a radio track.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="storeRequiresParentalAdvisory">if set to <c>true</c> [store requires parental advisory].</param>
        /// <returns>Returns a radio track.</returns>
        [SuppressMessage("Design", "CA1061:DoNotHideBaseClassMethods", MessageId = "System.Object.Equals(System.Object)", Justification = "It it a static method we do not care about the previous implementation.")]
        private static RadioTrack CreateTrack(JToken item, bool storeRequiresParentalAdvisory)
        {
            Uri streamSource = GetSourceUri(item, false);
            Uri premiumStreamSource = GetSourceUri(item, true);

            // A track must have a "thumbnails" object; without one this line throws.
            string url = item.Value<JToken>("thumbnails").Children<JProperty>()
                .Where(link => link.Name == "200x200")
                .Select(link => link.Value.Value<string>())
                .FirstOrDefault();

            Uri artwork = null;
            if (!string.IsNullOrWhiteSpace(url))
            {
                artwork = new Uri(url, UriKind.Absolute);
            }

            string artistName;
            string artistId;
            ArtistNameExtension.GetArtistDetails(item, out artistId, out artistName);

            var album = string.Empty;
            var takenFrom = item.Value<JToken>("takenfrom");
            
            if (takenFrom != null)
            {
                // The album stays empty when "takenfrom" is missing, and becomes null when it has
                // no "name".
                album = takenFrom.Children<JProperty>()
                .Where(property => property.Name == "name")
                .Select(property => property.Value.Value<string>())
                .FirstOrDefault();
            }
            
            var radioTrack = new RadioTrack
            {
                Id = item.Value<string>("id"),
                Name = item.Value<string>("name"),             
                ArtistName = artistName,
                ArtistId = artistId,
                AlbumName = album,
                Artwork = artwork,
                Duration = item.Value<int>("duration"),
                ParentalAdvisory = storeRequiresParentalAdvisory && item.Value<bool>("parentaladvisory"),
                StandardSource = streamSource,
                HighQualitySource = premiumStreamSource,
                StationTrackIndex = item.Value<int>("stationtrackindex"),
            };

            return radioTrack;
        }

        /// <summary>
        /// Gets the source URI.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="isPremium">if set to <c>true</c> [is premium].</param>
        /// <returns>Returns a source URI.</returns>
        [SuppressMessage("Design", "CA1061:DoNotHideBaseClassMethods", MessageId = "System.Object.Equals(System.Object)", Justification = "It it a static method we do not care about the previous implementation.")]
        private static Uri GetSourceUri(JToken item, bool isPremium)
        {
            string streamUri = null;
            // Each track must have a "links" array; iterating a missing one throws. Empty link
            // objects are skipped.
            foreach (var link in item.Value<JArray>("links"))
            {
                if (link.HasValues)
                {
                    var rel = link.Value<string>("rel");
                    // The first link with the wanted relation is used and later matches are
                    // ignored.
                    if (rel == (isPremium ? PremiumStreamUriLinkRelation : StreamUriLinkRelation))
                    {
                        streamUri = link.Value<string>("href");
                        break;
                    }
                }
            }

            Uri streamSource = null;
            if (!string.IsNullOrWhiteSpace(streamUri))
            {
                streamSource = new Uri(streamUri, UriKind.Absolute);
            }

            return streamSource;
        }
    }
}
