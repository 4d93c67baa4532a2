using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;

using SQLite.Net.Attributes;

using GarvaTo.Features.Extensions;

namespace GarvaTo.Features.Database
{
    /// <summary>
    ///  Stores song metadata.
    /// </summary>
    internal sealed class Song
    {
        /// <summary>
        /// Song ID.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }

        /// <summary>
        /// Artist ID.
        /// </summary>
        public string ArtistId { get; set; }

        /// <summary>
        /// Converts a Song to its database form
        /// </summary>
        internal static Song FromExternalType(ISong song)
        {
            // Only the ID and artist ID are kept here. Names, album and other details go to
            // MetadataItem, keyed by the same ID.
            return new Song
                {
                    Id = song.Id,
                    ArtistId = song.ArtistId,
                };
        }
    }
}
