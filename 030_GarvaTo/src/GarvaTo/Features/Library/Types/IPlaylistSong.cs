/*
 * Contract for a song inside a playlist. Unlike ISong, nearly every descriptive member is
 * settable, and ToProduct turns it into the library's Product type.
 */
using Nokia.Music.Types;
using System;

namespace GarvaTo.Features.Library.Types
{
    public interface IPlaylistSong
    {
        string Id { get; set; }
        string Name { get; set; }
        string Thumb100Uri { get; set; }
        string Thumb200Uri { get; set; }
        string Thumb320Uri { get; set; }
        string Thumb640Uri { get; set; }
        /// <summary>
        /// ThumbnailSet is the only read-only member, next to four settable single-size thumbnail
        /// URIs.
        /// </summary>
        ThumbnailSet ThumbnailSet { get; }
        TimeSpan Duration { get; set; }
        string AlbumId { get; set; }
        string AlbumName { get; set; }
        string ArtistId { get; set; }
        string ArtistName { get; set; }
        bool ParentalAdvisory { get; set; }
        bool IsVisible { get; set; }
        bool RequiresMetadata { get; set; }
        Product ToProduct();
    }
}
