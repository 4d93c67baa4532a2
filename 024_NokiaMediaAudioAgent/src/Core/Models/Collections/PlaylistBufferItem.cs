/*
 * Flattens a playlist item into plain serialisable fields and rebuilds a playlist item from them.
 * The constructor reads an IPlaylistItem, and ToPlaylistItem builds a Product from the stored
 * fields and wraps it in a ProductPlaylistItem with the stored quality.
 */
using System;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;

namespace Nokia.Media.AudioAgent.Core.Models.Collections
{
    public class PlaylistBufferItem
    {
        public PlaylistBufferItem()
        {
        }

        /// <summary>
        /// Artwork and Source must be non-null, since their OriginalString is read directly;
        /// Duration keeps whole seconds, so 215.9 seconds is stored as 215.
        /// </summary>
        public PlaylistBufferItem(IPlaylistItem playlistItem)
        {
            Name = playlistItem.Name;
            AlbumName = playlistItem.AlbumName;
            ArtistName = playlistItem.ArtistName;
            ArtistId = playlistItem.ArtistId;
            ArtworkUrl = playlistItem.Artwork.OriginalString;
            EntityId = playlistItem.StoreId;
            Duration = (int)playlistItem.Duration.TotalSeconds;
            SourceUrl = playlistItem.Source.OriginalString;
            ParentalAdvisory = playlistItem.ParentalAdvisory;
            Quality = playlistItem.Quality;
        }

        public string AlbumName { get; set; }

        public string ArtistId { get; set; }

        public string ArtistName { get; set; }

        public string ArtworkUrl { get; set; }

        public int Duration { get; set; }

        public string EntityId { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public bool ParentalAdvisory { get; set; }

        public int PlayIndex { get; set; }

        public SoundQuality Quality { get; set; }

        public string RadioInstanceId { get; set; }

        public string SourceUrl { get; set; }

        /// <summary>
        /// SourceUrl must be an absolute URI; it becomes HighQualitySource when Quality is High and
        /// StandardSource otherwise, leaving the other null. A null ArtworkUrl gives no thumbnail,
        /// and the album is kept only as a name.
        /// </summary>
        public IPlaylistItem ToPlaylistItem()
        {
            Product product = new Product
                {
                    Id = EntityId,
                    Name = Name,
                    StandardSource = Quality == SoundQuality.High ? null : new Uri(SourceUrl, UriKind.Absolute),
                    HighQualitySource = Quality == SoundQuality.High ? new Uri(SourceUrl, UriKind.Absolute) : null,
                    Thumb320Uri = ArtworkUrl == null ? null : new Uri(ArtworkUrl),
                    Performers = new[]
                    {
                        new Artist {Name = ArtistName, Id = ArtistId}
                    },
                    TakenFrom = new Product {Name = AlbumName},
                    Duration = Duration,
                    ParentalAdvisory = ParentalAdvisory,
                };

            return new ProductPlaylistItem(product, Quality);
        }
    }
}
