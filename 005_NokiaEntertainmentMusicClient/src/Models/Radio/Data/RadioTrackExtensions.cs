namespace Nokia.Entertainment.Music.Client.Models.Radio.Data
{
    #region Using directives
    using System;
    using System.Linq;
    using Nokia.Music.Features.Playlists;
    using Nokia.Music.Types;
    using Product = Nokia.Music.Types.Product;
    #endregion

    /// <summary>
    /// Extension methods for radio track objects.
    /// </summary>
    internal static class RadioTrackExtensions
    {
        /// <summary>
        /// Produces a local representation of the radio station.
        /// </summary>
        /// <param name="serviceStation">The service version of the radio station.</param>
        /// <param name="kind">The local station kind.</param>
        /// <returns>A local, persistable version of the radio station.</returns>
        public static RadioStation ToRadioStation(this Mix serviceStation, RadioStationKind kind = RadioStationKind.Standard)
        {
            // Kinds other than Create and Standard keep an empty TypeData.
            string typeData = string.Empty;
            switch (kind)
            {
                case RadioStationKind.Create:
                    // Only artist seeds are kept, so the stored list can be read back by
                    // GetArtistNames; seeds of other types are dropped.
                    typeData = SerialisationUtility.SerialiseArtists(serviceStation.Seeds
                        .Where(x => x.Type == global::Nokia.Music.Types.SeedType.ArtistName)
                        .Select(x => x.Data)
                        .ToList());
                    break;

                case RadioStationKind.Standard:
                    // The service id is stored as is, not as JSON, so it must never go through
                    // DeserialiseArtists.
                    typeData = serviceStation.Id;
                    break;

                default:
                    break;
            }
            // Name and Description are cut to 50 characters to match their MaxLength(50) columns.
            // Id stays 0 so that the insert assigns one.
            return new RadioStation
            {
                Name = Limit(serviceStation.Name, RadioDataConstants.FieldCharacterLimit),
                Description = Limit(serviceStation.Description, RadioDataConstants.FieldCharacterLimit),
                TrackCount = serviceStation.TrackCount,
                Artwork200x200 = serviceStation.Thumb200Uri == null ? null : serviceStation.Thumb200Uri.OriginalString,
                ParentalAdvisory = serviceStation.ParentalAdvisory,
                StationType = kind,
                TypeData = typeData
            };
        }

        /// <summary>
        /// Produces a local representation of the radio track.
        /// </summary>
        /// <param name="serviceRadioTrack">The service version of the radio track.</param>
        /// <returns>A local, persistable version of the radio track.</returns>
        public static RadioTrack ToRadioTrack(this Product serviceRadioTrack)
        {
            // Only the first performer is kept; further performers are not stored.
            var artist = serviceRadioTrack.Performers.FirstOrDefault();
            // StationIndex comes from the service track index and sets the play order within the
            // station. StationId and CreatedDate are left for the caller to set.
            var radioTrack = new RadioTrack
            {
                Name = Limit(serviceRadioTrack.Name, RadioDataConstants.FieldCharacterLimit),
                Duration = serviceRadioTrack.Duration ?? 0,
                ParentalAdvisory = serviceRadioTrack.ParentalAdvisory,
                Source = SafeSource(serviceRadioTrack),
                AlbumName = Limit(serviceRadioTrack.TakenFrom.Name, RadioDataConstants.FieldCharacterLimit),
                Artwork = serviceRadioTrack.Thumb200Uri == null ? null : serviceRadioTrack.Thumb200Uri.OriginalString,
                TrackId = serviceRadioTrack.Id,
                AlbumId = serviceRadioTrack.TakenFrom.Id,
                StationIndex = serviceRadioTrack.StationTrackIndex,
            };

            // Artist can be null for some Radio tracks
            if (artist != null)
            {
                // The artist name is not cut to its 50-character column limit the way the track
                // and album names are.
                radioTrack.ArtistName = artist.Name;
                radioTrack.ArtistId = artist.Id;
            }

            return radioTrack;
        }

        /// <summary>
        /// Returns the StandardSource if not null, or empty.
        /// </summary>
        /// <param name="serviceRadioTrack">The object to extract the source from.</param>
        /// <returns>The source, otherwise empty.</returns>
        private static string SafeSource(Product serviceRadioTrack)
        {
            // A null source becomes an empty string rather than null.
            return serviceRadioTrack.StandardSource == null ? string.Empty : serviceRadioTrack.StandardSource.OriginalString;
        }

        /// <summary>
        /// Truncates the given string to the given length.
        /// </summary>
        /// <param name="source">The source to truncate.</param>
        /// <param name="limit">The length limit.</param>
        /// <returns>Truncated version, or the original.</returns>
        private static string Limit(string source, int limit = RadioDataConstants.FieldCharacterLimit)
        {
            // A string of exactly the limit length goes to Substring, which returns the same text;
            // for example, a 60-character name keeps its first 50 characters.
            return source == null || source.Length < limit ? source : source.Substring(0, limit);
        }
    }
}
