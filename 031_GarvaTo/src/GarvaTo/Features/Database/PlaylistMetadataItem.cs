/*
 * Mirrors the MetadataItem layout in a separate table for entities reached through playlist songs.
 * Its three factories build song, album and artist rows from one IPlaylistSong, keyed respectively
 * by the song's Id, AlbumId and ArtistId, and stamp LastReferenced with the current UTC time.
 * Thumbnail strings are stored as columns and exposed as Uri through unmapped properties.
 */
using System;
using SQLite.Net.Attributes;
using GarvaTo.Features.Extensions;

namespace GarvaTo.Features.Database
{
    internal sealed class PlaylistMetadataItem
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Ignore keeps these Uri views out of the table; each converts the matching stored string
        /// with AsUri.
        /// </summary>
        [Ignore]
        public Uri Thumb50
        {
            get { return Thumb50Uri.AsUri(); }
        }

        [Ignore]
        public Uri Thumb100
        {
            get { return Thumb100Uri.AsUri(); }
        }

        [Ignore]
        public Uri Thumb200
        {
            get { return Thumb200Uri.AsUri(); }
        }

        [Ignore]
        public Uri Thumb320
        {
            get { return Thumb320Uri.AsUri(); }
        }

        [Ignore]
        public Uri Thumb640
        {
            get { return Thumb640Uri.AsUri(); }
        }

        public string Thumb50Uri { get; set; }

        public string Thumb100Uri { get; set; }

        public string Thumb200Uri { get; set; }

        public string Thumb320Uri { get; set; }

        public string Thumb640Uri { get; set; }

        /// <summary>
        /// None of the factories here set ThumbFocalPointY, TrackIndex, VariousArtists or SortName,
        /// so those columns keep their defaults: 0, 0, false and null.
        /// </summary>
        public float ThumbFocalPointY { get; set; }

        public int TrackIndex { get; set; }

        public TimeSpan Duration { get; set; }

        public bool VariousArtists { get; set; }

        public string ArtistId { get; set; }

        public string AlbumId { get; set; }

        public bool ParentalAdvisory { get; set; }

        public DateTime LastReferenced { get; set; }

        public string SortName { get; set; }

        #region Mapping methods

        /// <summary>
        /// Unlike MetadataItem.Song, this takes no track index or various-artists flag from the
        /// playlist song.
        /// </summary>
        internal static PlaylistMetadataItem Song(Library.Types.IPlaylistSong song)
        {
            return new PlaylistMetadataItem
            {
                Id = song.Id,
                Name = song.Name,
                Duration = song.Duration,
                ArtistId = song.ArtistId,
                AlbumId = song.AlbumId,
                Thumb100Uri = song.Thumb100Uri,
                Thumb200Uri = song.Thumb200Uri,
                Thumb320Uri = song.Thumb320Uri,
                Thumb640Uri = song.Thumb640Uri,
                ParentalAdvisory = song.ParentalAdvisory,
                LastReferenced = DateTime.UtcNow,
            };
        }

        /// <summary>
        /// The album row borrows the song's thumbnails and ArtistId and is keyed by the song's
        /// AlbumId.
        /// </summary>
        internal static PlaylistMetadataItem Album(Library.Types.IPlaylistSong song)
        {
            return new PlaylistMetadataItem
            {
                Id = song.AlbumId,
                Name = song.AlbumName,
                ArtistId = song.ArtistId,
                Thumb100Uri = song.Thumb100Uri,
                Thumb200Uri = song.Thumb200Uri,
                Thumb320Uri = song.Thumb320Uri,
                Thumb640Uri = song.Thumb640Uri,
                LastReferenced = DateTime.UtcNow,
            };
        }

        /// <summary>
        /// Artist rows carry only Id, Name and the timestamp.
        /// </summary>
        internal static PlaylistMetadataItem Artist(Library.Types.IPlaylistSong song)
        {
            return new PlaylistMetadataItem
            {
                Id = song.ArtistId,
                Name = song.ArtistName,
                LastReferenced = DateTime.UtcNow,
            };
        }

        #endregion
    }
}
