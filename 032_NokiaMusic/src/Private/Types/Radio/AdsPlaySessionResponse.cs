namespace Nokia.Music.Private.Types.Radio
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json.Linq;
    using Nokia.Music.Internal;
    using Nokia.Music.Internal.Parsing;
    using Nokia.Music.Types;

    /// <summary>
    /// Represents the result of a call to PreparePsForItem
    /// </summary>
    public sealed class AdsPlaySessionResponse
    {
        /// <summary>
        /// Private list that holds the session items for this AdPlaySessionResponse instance
        /// </summary>
        private readonly List<IPlaySessionItem> _playSessionItems;

        /// <summary>
        /// Initializes a new instance of the AdsPlaySessionResponse class
        /// </summary>
        /// <param name="name">The friendly name of this radio instance.</param>
        /// <param name="sessionId">A service generated id representing this instance</param>
        /// <param name="sessionItems">An array of session items that define this play session instance.</param>
        internal AdsPlaySessionResponse(string name, string sessionId, List<IPlaySessionItem> sessionItems)
        {
            Name = name;
            SessionId = sessionId;
            // The list is copied, so later changes to the caller's list do not affect this
            // response.
            _playSessionItems = new List<IPlaySessionItem>(sessionItems);
        }

        /// <summary>
        /// Initializes a new instance of the AdsPlaySessionResponse class
        /// </summary>
        private AdsPlaySessionResponse()
        {
            _playSessionItems = new List<IPlaySessionItem>();
        }

        /// <summary>
        /// Gets the sessionid for this radio instance.
        /// </summary>
        public string SessionId { get; private set; }

        /// <summary>
        /// Gets the friendly name for this radio instance.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the collection of play session items that represent this radio instance
        /// </summary>
        public IReadOnlyList<IPlaySessionItem> PlaySessionItems 
        {
            get
            {
                return _playSessionItems;
            }
        }

        /// <summary>
        /// Gets a uri for the 50x50 thumbnail, or null
        /// </summary>
        public Uri Thumb50Uri { get; private set; }

        /// <summary>
        /// Gets a uri for the 100x100 thumbnail, or null
        /// </summary>
        public Uri Thumb100Uri { get; private set; }

        /// <summary>
        /// Gets a uri for the 200x200 thumbnail, or null
        /// </summary>
        public Uri Thumb200Uri { get; private set; }

        /// <summary>
        /// Gets a uri for the 320x320 thumbnail, or null
        /// </summary>
        public Uri Thumb320Uri { get; private set; }

        /// <summary>
        /// Parses the raw service response into a full AdsPlaySessionResponse
        /// </summary>
        /// <param name="rawResponse">JSON read from the service response</param>
        /// <param name="settings">Settings for this instance.</param>
        /// <returns>An AdsPlaySessionResponse</returns>
        public static AdsPlaySessionResponse FromJToken(JObject rawResponse, IMusicClientSettings settings = null)
        {
            AdsPlaySessionResponse response = new AdsPlaySessionResponse
            {
                SessionId = rawResponse.Value<string>("id")
            };

            // Items are parsed by type through PlaySessionItem.FromJToken, so one unsupported item
            // type or an invalid ad makes the whole response fail.
            var sessionItems = new NamedItemListJsonProcessor().ParseList(rawResponse, "items", PlaySessionItem<object>.FromJToken, settings);

            response._playSessionItems.AddRange(sessionItems);

            Uri thumb50Uri = null;
            Uri thumb100Uri = null;
            Uri thumb200Uri = null;
            Uri thumb320Uri = null;
            // Thumbnails that the JSON does not provide stay null.
            MusicItem.ExtractThumbs(rawResponse["thumbnails"], out thumb50Uri, out thumb100Uri, out thumb200Uri, out thumb320Uri);
            response.Thumb50Uri = thumb50Uri;
            response.Thumb100Uri = thumb100Uri;
            response.Thumb200Uri = thumb200Uri;
            response.Thumb320Uri = thumb320Uri;

            response.Name = rawResponse.Value<string>("name");

            return response;
        }
    }
}
