using System;
using Newtonsoft.Json.Linq;

namespace Nokia.Service.Media.Types.Nmu
{
    using System.Diagnostics.CodeAnalysis;
    using Types.Radio;

    /// <summary>
    /// Represents a full length preview track.
    /// </summary>
    public class FullLengthPreviewTrack : RadioTrack
    {
        /// <summary>
        /// Parses the specified JSON to creat an instance of <see cref="FullLengthPreviewTrack"/>.
        /// </summary>
        /// <param name="json">The JSON.</param>
        /// <returns>Returns an instance of <see cref="FullLengthPreviewTrack"/>.</returns>
        /// <exception cref="System.ArgumentException">When json is not of type JObect.</exception>
        public static FullLengthPreviewTrack Parse(JToken json)
        {
            // Missing fields stay at their defaults: null strings and URIs, and zero duration.
            FullLengthPreviewTrack track = new FullLengthPreviewTrack();

            // The stream URI is read from the top level, while all other details come from the
            // nested "release" object.
            var url = json.Value<string>("uri");
            Uri streamUri = null;
            if (!string.IsNullOrWhiteSpace(url))
            {
                // An absolute URI is required; a relative or malformed value throws
                // UriFormatException here.
                streamUri = new Uri(url, UriKind.Absolute);
            }

            track.StandardSource = streamUri;

            JToken release = json.SelectToken("release");
            if (release != null)
            {
                track.AlbumName = release.Value<string>("takenFrom");
                track.ArtistName = release.Value<string>("artistName");
                track.ArtistId = release.Value<string>("artistId");
                track.Duration = release.Value<int>("duration");
                track.Id = release.Value<string>("id");
                track.Name = release.Value<string>("name");

                // Only the 200 pixel artwork is used. An empty value leaves Artwork null instead
                // of making an invalid Uri.
                var artworkUrl = release.Value<string>("albumArt200");
                if (!string.IsNullOrEmpty(artworkUrl))
                {
                    track.Artwork = new Uri(artworkUrl, UriKind.Absolute);
                }
            }

            return track;
        }
    }
}
