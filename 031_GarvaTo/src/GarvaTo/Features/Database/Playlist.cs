/*
 * Row type for a playlist, keyed by DatabaseId rather than by the separate Id field, holding name,
 * ETag, modification time, tile art, the next track index, pending create, write and delete sync
 * flags, acknowledged takedowns and a service retry count. FromExternalType copies every field
 * from a library IPlaylist.
 */
using System;
using SQLite.Net.Attributes;

namespace GarvaTo.Features.Database
{
    internal sealed class Playlist
    {
        [PrimaryKey]
        public string DatabaseId { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public string ETag { get; set; }

        public DateTime LastModified { get; set; }

        public string TileArt { get; set; }

        public int NextTrackIndex { get; set; }

        public bool PendingCreateSync { get; set; }

        public bool PendingWriteSync { get; set; }

        public bool PendingDeleteSync { get; set; }

        public string AcknowledgedTakedowns { get; set; }

        /// <summary>
        /// The retry count is copied as given; no bound is applied here.
        /// </summary>
        public int ServiceRetryCount { get; set; }

        #region Mapping Methods

        internal static Playlist FromExternalType(Library.Types.IPlaylist playlist)
        {
            // When the incoming playlist has no DatabaseId, a new Guid formatted with "N" (32 hex
            // digits, no hyphens) is used, so a newly created playlist still has a primary key
            // before it is inserted.
            var item = new Playlist
            {
                // Many of the following will have been populated by ORM methods of looking up items in the database,
                // but they're assigned again here anyway for extra safety/completeness rather than duplicating the model

                DatabaseId = playlist.DatabaseId ?? Guid.NewGuid().ToString("N"),
                Id = playlist.Id,
                Name = playlist.Name,
                ETag = playlist.ETag,
                LastModified = playlist.LastModified,
                TileArt = playlist.TileArt,
                NextTrackIndex = playlist.NextTrackIndex,
                PendingCreateSync = playlist.PendingCreateSync,
                PendingWriteSync = playlist.PendingWriteSync,
                PendingDeleteSync = playlist.PendingDeleteSync,
                AcknowledgedTakedowns = playlist.AcknowledgedTakedowns,
                ServiceRetryCount = playlist.ServiceRetryCount
            };

            return item;
        }
        #endregion
    }
}
