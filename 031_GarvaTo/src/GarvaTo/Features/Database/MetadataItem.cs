/*
 * One row type holds display metadata for songs, albums and artists alike, keyed by the string Id
 * of whichever entity it describes. Static factory methods choose which fields to fill from a
 * library song, album or artist, and each one stamps LastReferenced with the current UTC time.
 * Thumbnail addresses are stored as strings and exposed as Uri through unmapped properties.
 */
using System;
using SQLite.Net.Attributes;
using GarvaTo.Features.Extensions;

namespace GarvaTo.Features.Database
{
    internal sealed class MetadataItem
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Ignore keeps these computed Uri properties out of the table; each one converts its
        /// matching stored string through AsUri.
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

        /// <summary>
        /// The factory methods here fill the 100, 200, 320 and 640 sizes but leave Thumb50Uri
        /// unset.
        /// </summary>
        public string Thumb50Uri { get; set; }

        public string Thumb100Uri { get; set; }

        public string Thumb200Uri { get; set; }

        public string Thumb320Uri { get; set; }

        public string Thumb640Uri { get; set; }

        public float ThumbFocalPointY { get; set; }

        public int TrackIndex { get; set; }

        public TimeSpan Duration { get; set; }

        public bool VariousArtists { get; set; }

        public string ArtistId { get; set; }

        public string AlbumId { get; set; }

        public bool ParentalAdvisory { get; set; }

        /// <summary>
        /// Every factory sets this to DateTime.UtcNow, so it records when the item was last mapped,
        /// in UTC.
        /// </summary>
        public DateTime LastReferenced { get; set; }

        public string SortName { get; set; }

        #region Mapping methods

        /// <summary>
        /// Builds a song row; its ArtistId and AlbumId point at the album and artist rows that
        /// Album(ISong) and Artist(ISong) can build from the same song.
        /// </summary>
        internal static MetadataItem Song(Library.Types.ISong song)
        {
            return new MetadataItem
            {
                Id = song.Id,
                Name = song.Name,
                Duration = song.Duration,
                TrackIndex = song.TrackIndex,
                ArtistId = song.ArtistId,
                AlbumId = song.AlbumId,
                Thumb100Uri = song.Thumb100Uri,
                Thumb200Uri = song.Thumb200Uri,
                Thumb320Uri = song.Thumb320Uri,
                Thumb640Uri = song.Thumb640Uri,
                VariousArtists = song.VariousArtists,
                ParentalAdvisory = song.ParentalAdvisory,
                LastReferenced = DateTime.UtcNow,
            };
        }

        /// <summary>
        /// Keys the row by the song's AlbumId and copies the song's thumbnails, so the album row
        /// takes the song's artwork; SortName stays null here, unlike Album(IAlbum).
        /// </summary>
        internal static MetadataItem Album(Library.Types.ISong song)
        {
            return new MetadataItem
            {
                Id = song.AlbumId,
                Name = song.AlbumName,
                ArtistId = song.ArtistId,
                Thumb100Uri = song.Thumb100Uri,
                Thumb200Uri = song.Thumb200Uri,
                Thumb320Uri = song.Thumb320Uri,
                Thumb640Uri = song.Thumb640Uri,
                VariousArtists = song.VariousArtists,
                LastReferenced = DateTime.UtcNow,
            };
        }

        /// <summary>
        /// Minimal artist row built from an album: only Id, Name and the timestamp, with no
        /// thumbnails.
        /// </summary>
        internal static MetadataItem Artist(Library.Types.IAlbum album)
        {
            return new MetadataItem
            {
                Id = album.ArtistId,
                Name = album.ArtistName,
                LastReferenced = DateTime.UtcNow,
            };
        }

        /// <summary>
        /// Same fields as Artist(IAlbum), taken from a song instead.
        /// </summary>
        internal static MetadataItem Artist(Library.Types.ISong song)
        {
            return new MetadataItem
            {
                Id = song.ArtistId,
                Name = song.ArtistName,
                LastReferenced = DateTime.UtcNow,
            };
        }

        internal static MetadataItem Album(Library.Types.IAlbum album)
        {
            return new MetadataItem
            {
                Id = album.Id,
                Name = album.Name,
                ArtistId = album.ArtistId,
                Thumb100Uri = album.Thumb100Uri,
                Thumb200Uri = album.Thumb200Uri,
                Thumb320Uri = album.Thumb320Uri,
                Thumb640Uri = album.Thumb640Uri,
                VariousArtists = album.VariousArtists,
                LastReferenced = DateTime.UtcNow,
                SortName = album.SortName
            };
        }

        /// <summary>
        /// Fullest artist mapping and the only one here that sets ThumbFocalPointY: a focal point
        /// with Y = 0.3 stores 0.3, while a null ThumbnailSet or FocalPoint stores -1.
        /// </summary>
        internal static MetadataItem Artist(Library.Types.IArtist artist)
        {
            return new MetadataItem
            {
                Id = artist.Id,
                Name = artist.Name,
                Thumb100Uri = artist.Thumb100Uri,
                Thumb200Uri = artist.Thumb200Uri,
                Thumb320Uri = artist.Thumb320Uri,
                Thumb640Uri = artist.Thumb640Uri,
                ThumbFocalPointY = (artist.ThumbnailSet != null && artist.ThumbnailSet.FocalPoint != null) ? artist.ThumbnailSet.FocalPoint.Y : -1,
                LastReferenced = DateTime.UtcNow,
                SortName = artist.SortName
            };
        }

        #endregion
    }
}
