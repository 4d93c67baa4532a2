using System;
using GarvaTo.Features.Offline.Types;
using SQLite.Net.Attributes;

namespace GarvaTo.Features.Database.RadioData.Internal.Types
{
    /// <summary>
    /// The database model for an offline mix.
    /// </summary>
    internal class OfflineMixData
    {
        /// <summary>
        /// Gets or sets the database id.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the mix has been seeded.
        /// </summary>
        public bool IsSeeded { get; set; }

        /// <summary>
        /// Gets or sets the Mix Id.
        /// </summary>
        public string ServiceId { get; set; }

        /// <summary>
        /// Gets or sets the param hash for the mix.
        /// </summary>
        public string ParamHash { get; set; }

        /// <summary>
        /// Gets or sets the name of the mix.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the last time the mix was downloaded (or attempted).
        /// </summary>
        public DateTime LastDownloadedDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the mix has completed offlining successfully.
        /// </summary>
        public bool IsComplete { get; set; }

        /// <summary>
        /// Gets or sets the thumbnail for the mix.
        /// </summary>
        public string Thumb { get; set; }

        /// <summary>
        /// Gets or sets the session id.
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// Gets or sets the index of the next track.
        /// </summary>
        public int NextTrackIndex { get; set; }

        /// <summary>
        /// Converts to the external type.
        /// </summary>
        /// <returns>The external type.</returns>
        public GarvaTo.Features.Offline.Types.OfflineMixData ToExternalType()
        {
            // Maps every column one to one, including Id, so callers can write changes back to the
            // same row. A new column must be added here too, or it is lost when read.
            var data = new GarvaTo.Features.Offline.Types.OfflineMixData
                            {
                                Id = Id,
                                IsComplete = IsComplete,
                                IsSeeded = IsSeeded,
                                LastDownloadedDate = LastDownloadedDate,
                                Name = Name,
                                ServiceId = ServiceId,
                                ParamHash = ParamHash,
                                Thumb = Thumb,
                                SessionId = SessionId,
                                NextTrackIndex = NextTrackIndex
                            };

            // LastDownloadedDate keeps the value SQLite.Net stored; a DateTime column cannot be
            // null, so a row never saved with a date comes back as DateTime.MinValue rather than
            // empty.
            return data;
        }
    }
}
