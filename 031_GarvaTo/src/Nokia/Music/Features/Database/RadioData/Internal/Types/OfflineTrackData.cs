using Nokia.Music.Features.Offline.Types;
using Cirrious.MvvmCross.Plugins.Sqlite;
using Nokia.Music.Private.Commands;

namespace Nokia.Music.Features.Database.RadioData.Internal.Types
{
    /// <summary>
    /// An entity representing an offlined track.
    /// </summary>
    internal class OfflineTrackData
    {
        /// <summary>
        /// Gets or sets the primary key of the database row.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the service id of the track.
        /// </summary>
        public string ServiceId { get; set; }

        /// <summary>
        /// Gets or sets the mix id that this offlined track belongs to.
        /// </summary>
        public int OfflineMixId { get; set; }

        /// <summary>
        /// Gets or sets the track name.
        /// </summary>
        public string TrackName { get; set; }

        /// <summary>
        /// Gets or sets the artist service id.
        /// </summary>
        public string ArtistId { get; set; }

        /// <summary>
        /// Gets or sets the name of the artist.
        /// </summary>
        public string ArtistName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the track is offlined.
        /// </summary>
        public bool IsOfflined { get; set; }

        /// <summary>
        /// Gets or sets the sound quality the track was downloaded in.
        /// </summary>
        public SoundQuality Quality { get; set; }

        /// <summary>
        /// Converts the entity into a data object suitable for external use.
        /// </summary>
        /// <returns>A track data object that represents the same data as the entity.</returns>
        public Nokia.Music.Features.Offline.Types.OfflineTrackData ToExternalType()
        {
            // OfflineMixId is copied as it stands, with no check that the mix row it names exists.
            return new Nokia.Music.Features.Offline.Types.OfflineTrackData
                       {
                           ArtistId = ArtistId,
                           ArtistName = ArtistName,
                           Id = Id,
                           IsOfflined = IsOfflined,
                           Quality = Quality,
                           OfflineMixId = OfflineMixId,
                           ServiceId = ServiceId,
                           TrackName = TrackName
                       };
        }
    }
}
