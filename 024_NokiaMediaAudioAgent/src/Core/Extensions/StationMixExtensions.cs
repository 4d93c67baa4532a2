using System;
using System.Linq;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;

namespace Nokia.Media.AudioAgent.Core.Extensions
{
    /// <summary>
    /// Builds the mix the players work with from an older station object or a playing track's tag.
    /// </summary>
    public static class StationMixExtensions
    {
        /// <summary>
        /// The mix a track's tag was started from (the tag carries it serialised); null when it carries none.
        /// </summary>
        public static Mix ToMix(this TagData tag)
        {
            return tag == null || string.IsNullOrEmpty(tag.MixString) ? null : Mix.Deserialise(tag.MixString);
        }

        /// <summary>
        /// The mix for a station: its id, name, artwork and tracks; an artist radio the user created is seeded by
        /// its artists.
        /// </summary>
        public static Mix ToMix(this IRadioStation station)
        {
            if (station == null)
            {
                return null;
            }

            var mix = new Mix
            {
                Id = string.IsNullOrEmpty(station.Id) ? null : station.Id,
                Name = station.Name,
                Description = station.Description,
                IsOffline = station.IsOffline,
                ParentalAdvisory = station.ParentalAdvisory,
                TrackCount = station.TrackCount,
                Thumb50Uri = ToUri(station.Artwork50x50),
                Thumb100Uri = ToUri(station.Artwork100x100),
                Thumb200Uri = ToUri(station.Artwork200x200)
            };

            var created = station as CreateRadioStation;
            if (created != null && created.Artists != null && created.Artists.Count > 0)
            {
                mix.Id = null;
                mix.Seeds = created.Artists.ToSeedCollection();
            }

            if (station.RadioTracks != null)
            {
                mix.RadioTracks = station.RadioTracks.Select(t => new Product
                {
                    Id = t.Id,
                    Name = t.Name,
                    TakenFrom = string.IsNullOrEmpty(t.AlbumName) ? null : new Product { Name = t.AlbumName },
                    Performers = t.ArtistId != null || t.ArtistName != null ? new[] { new Artist { Id = t.ArtistId, Name = t.ArtistName } } : null,
                    Thumb200Uri = t.Artwork,
                    Duration = t.Duration,
                    StandardSource = t.StandardSource,
                    HighQualitySource = t.HighQualitySource,
                    StationTrackIndex = t.StationTrackIndex,
                    ParentalAdvisory = t.ParentalAdvisory
                }).ToList();
            }

            return mix;
        }

        /// <summary>
        /// How a station plays: a store preview as a preview, a station kept on the phone offline, any other by
        /// streaming.
        /// </summary>
        public static RadioPlaybackMode GetPlaybackMode(this IRadioStation station)
        {
            if (station is PreviewRadioStation)
            {
                return RadioPlaybackMode.Preview;
            }

            return station.IsOffline ? RadioPlaybackMode.Offline : RadioPlaybackMode.Streaming;
        }

        private static Uri ToUri(string uri)
        {
            Uri result;
            return Uri.TryCreate(uri, UriKind.Absolute, out result) ? result : null;
        }
    }
}
