using System;
using Nokia.Music.Features.Offline.Types;
using Cirrious.MvvmCross.Plugins.Sqlite;

namespace Nokia.Music.Features.Database.RadioData.Internal.Types
{
    /// <summary>
    /// An entity type representing the offline mix.
    /// </summary>
    internal class OfflineMixData
    {
        /// <summary>
        /// Gets or sets the database primary key.
        /// </summary>
        [AutoIncrement]
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is seeded.
        /// </summary>
        public bool IsSeeded { get; set; }

        /// <summary>
        /// Gets or sets the service id of the mix.
        /// </summary>
        public string ServiceId { get; set; }

        /// <summary>
        /// Gets or sets the name of the mix.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the last downloaded date.
        /// </summary>
        public DateTime LastDownloadedDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the mix is complete.
        /// </summary>
        public bool IsComplete { get; set; }

        /// <summary>
        /// Gets or sets the thumb URL for the mix.
        /// </summary>
        public string Thumb { get; set; }

        /// <summary>
        /// Gets or sets the playsession id attached to the mix.
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// Gets or sets the index of the next track to play in the mix.
        /// </summary>
        public int NextTrackIndex { get; set; }

        /// <summary>
        /// Converts the entity into a data object suitable for external use.
        /// </summary>
        /// <returns>A mix data object that represents the same data as the entity.</returns>
        public Nokia.Music.Features.Offline.Types.OfflineMixData ToExternalType()
        {
            // A field-by-field copy; a column added to this entity is not carried to callers until
            // it is also listed here.
            return new Nokia.Music.Features.Offline.Types.OfflineMixData
                       {
                           Id = Id, 
                           IsComplete = IsComplete, 
                           IsSeeded = IsSeeded, 
                           LastDownloadedDate = LastDownloadedDate, 
                           Name = Name, 
                           ServiceId = ServiceId, 
                           Thumb = Thumb, 
                           SessionId = SessionId,
                           NextTrackIndex = NextTrackIndex
                       };
        }
    }
}
