using GarvaTo.Features.Offline.Types;
using Nokia.Music.Private.Commands;
using SQLite.Net.Attributes;

namespace GarvaTo.Features.Database.RadioData.Internal.Types
{
    /// <summary>
    /// The database model for an offline track.
    /// </summary>
    internal class OfflineTrackData
    {
        /// <summary>
        /// Gets or sets the database id.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the track Id.
        /// </summary>
        public string ServiceId { get; set; }

        /// <summary>
        /// Gets or sets the offline mix Id.
        /// </summary>
        public int OfflineMixId { get; set; }

        /// <summary>
        /// Gets or sets the name of the track.
        /// </summary>
        public string TrackName { get; set; }

        /// <summary>
        /// Gets or sets the artist Id.
        /// </summary>
        public string ArtistId { get; set; }

        /// <summary>
        /// Gets or sets the artist name.
        /// </summary>
        public string ArtistName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the track is offlined.
        /// </summary>
        public bool IsOfflined { get; set; }

        /// <summary>
        /// Gets or sets the quality of the track.
        /// </summary>
        public SoundQuality Quality { get; set; }

        /// <summary>
        /// Converts to the external type.
        /// </summary>
        /// <returns>The external type.</returns>
        public GarvaTo.Features.Offline.Types.OfflineTrackData ToExternalType()
        {
            // OfflineMixId holds the Id of an OfflineMixData row. Nothing here enforces that link,
            // so a track can refer to a mix that no longer exists.
            var data = new GarvaTo.Features.Offline.Types.OfflineTrackData
                            {
                                ArtistId = ArtistId,
                                ArtistName = ArtistName,
                                Id = Id,
                                IsOfflined = IsOfflined,
                                OfflineMixId = OfflineMixId,
                                ServiceId = ServiceId,
                                TrackName = TrackName,
                                Quality = Quality
                            };

            // Quality is copied as the same enum value. Renumbering SoundQuality would change how
            // rows already stored are read, since the column holds its value.
            return data;
        }
    }
}
