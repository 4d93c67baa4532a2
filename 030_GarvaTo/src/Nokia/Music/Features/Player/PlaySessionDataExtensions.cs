namespace Nokia.Music.Features.Player
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Nokia.Music.Types;

    /// <summary>
    /// This static class contains extension methods for manipulating <see cref="PlaySessionData"/> objects.
    /// </summary>
    public static class PlaySessionDataExtensions
    {
        /// <summary>
        /// key for the TrackId property.
        /// </summary>
        internal const string TrackIdKey = "trackId";

        /// <summary>
        /// key for the PlaybackPosition property.
        /// </summary>
        internal const string PlayPositionKey = "playPosition";

        /// <summary>
        /// key for the StreamingPlaylist property.
        /// </summary>
        internal const string IsStreamingPlaylistKey = "isStreamingPlaylist";

        /// <summary>
        /// Creates a new <see cref="PlaySessionData"/> instance from a canonical <see cref="JObject"/> instance.
        /// </summary>
        /// <param name="json">The <see cref="JObject"/> instance to parse.</param>
        /// <returns>A <see cref="PlaySessionData"/> instance.</returns>
        public static IPlaySessionData FromJObject(JObject json)
        {
            // A missing or unparsable position leaves the TimeSpan at zero, so playback resumes
            // from the start and no error is raised.
            string playPosition = json.Value<string>(PlayPositionKey);
            TimeSpan timespan;
            // ToJObject stores the position as a TimeSpan token, which is read back here as its
            // string form, for example "00:01:30", and parsed.
            TimeSpan.TryParse(playPosition, out timespan);

            return new PlaySessionData
                {
                    TrackId = json.Value<string>(TrackIdKey),
                    PlayPosition = timespan,
                    IsStreamingPlaylist = json.Value<bool>(IsStreamingPlaylistKey),
                    Seeds = SeedCollection.Parse(json.ToString(Formatting.None))
                };
        }

        /// <summary>
        /// Converts this <see cref="IPlaySessionData"/> object to a canonical <see cref="JObject"/> instance.
        /// </summary>
        /// <param name="playSessionData">The <see cref="IPlaySessionData"/> instance to convert.</param>
        /// <returns>An <see cref="JObject"/> instance.</returns>
        public static JObject ToJObject(this IPlaySessionData playSessionData)
        {
            JObject json = new JObject
                {
                    { TrackIdKey, playSessionData.TrackId },
                    { PlayPositionKey, playSessionData.PlayPosition },
                    { IsStreamingPlaylistKey, playSessionData.IsStreamingPlaylist }
                };
            // Seeds are written straight into the same object alongside the three keys, so they
            // must not use those key names.
            playSessionData.Seeds.WriteTo(json);

            return json;
        }
    }
}
