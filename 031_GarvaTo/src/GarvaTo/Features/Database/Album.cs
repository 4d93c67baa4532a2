/*
 * Stores one row per album, keyed by the string Id, holding only its track count; FromExternalType
 * copies both values from a library IAlbum.
 */
using SQLite.Net.Attributes;

namespace GarvaTo.Features.Database
{
    internal sealed class Album
    {
        [PrimaryKey]
        public string Id { get; set; }

        public int TrackCount { get; set; }

        #region Mapping Methods

        internal static Album FromExternalType(Library.Types.IAlbum album)
        {
            return new Album
            {
                Id = album.Id,
                TrackCount = album.TrackCount
            };
        }
        #endregion
    }
}
