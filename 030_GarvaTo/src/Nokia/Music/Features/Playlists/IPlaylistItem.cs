using Nokia.Music.Private.Commands;
using System;

namespace Nokia.Music.Features.Playlists
{
    /// <summary>
    /// One playable track in a playlist.
    /// </summary>
    public interface IPlaylistItem
    {
        string StoreId { get; }
        string Name { get; }

        string ArtistId { get; }
        string ArtistName { get; }

        string AlbumId { get; }
        string GenreName { get; }
        string AlbumName { get; }
        bool ParentalAdvisory { get; }

        /// <summary>
        /// Can the track in this playlist item be seeked forward / back?
        /// </summary>
        bool CanSeek { get; }

        /// <summary>
        /// Can the track in this playlist be purchased?
        /// </summary>
        bool CanPurchase { get; }

        Uri Artwork { get; }

        Uri Source { get; }

        /// <summary>
        /// Check before playing from Source.
        /// </summary>
        bool IsValid { get; }

        SoundQuality Quality { get; }

        /// <summary>
        /// Asks for a different sound quality; Quality reflects the result.
        /// </summary>
        void ChangeQuality(SoundQuality desiredQuality);
    }
}
