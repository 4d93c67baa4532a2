using System;
using GarvaTo.Features.Player;
using Nokia.Music.Types;

namespace GarvaTo.Features.Library.Types
{
    /// <summary>
    /// A track of a user playlist, with the metadata stored for it (PlaylistMetadataItem).
    /// RequiresMetadata marks a track whose details still have to be fetched from the service.
    /// </summary>
    public class PlaylistSong : IPlaylistSong
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Thumb50Uri { get; set; }

        public string Thumb100Uri { get; set; }

        public string Thumb200Uri { get; set; }

        public string Thumb320Uri { get; set; }

        public string Thumb640Uri { get; set; }

        public float ThumbFocalPointY { get; set; } = -1;

        public ThumbnailSet ThumbnailSet
        {
            get { return LibraryThumbnails.ToSet(Thumb50Uri, Thumb100Uri, Thumb200Uri, Thumb320Uri, Thumb640Uri, ThumbFocalPointY); }
        }

        public TimeSpan Duration { get; set; }

        public int TrackIndex { get; set; }

        public string AlbumId { get; set; }

        public string AlbumName { get; set; }

        public string AlbumArtistId { get; set; }

        public string ArtistId { get; set; }

        public string ArtistName { get; set; }

        public bool VariousArtists { get; set; }

        public bool ParentalAdvisory { get; set; }

        public bool IsVisible { get; set; } = true;

        public bool RequiresMetadata { get; set; }

        public static PlaylistSong FromProduct(Product product)
        {
            if (product == null)
            {
                return null;
            }

            Song song = Song.FromProduct(product);
            return new PlaylistSong
            {
                Id = song.Id,
                Name = song.Name,
                Thumb50Uri = song.Thumb50Uri,
                Thumb100Uri = song.Thumb100Uri,
                Thumb200Uri = song.Thumb200Uri,
                Thumb320Uri = song.Thumb320Uri,
                Thumb640Uri = song.Thumb640Uri,
                Duration = song.Duration,
                TrackIndex = song.TrackIndex,
                AlbumId = song.AlbumId,
                AlbumName = song.AlbumName,
                AlbumArtistId = song.AlbumArtistId,
                ArtistId = song.ArtistId,
                ArtistName = song.ArtistName,
                VariousArtists = song.VariousArtists,
                ParentalAdvisory = song.ParentalAdvisory,
            };
        }

        /// <summary>
        /// The track now playing, for adding it to a playlist from the player.
        /// </summary>
        public static PlaylistSong FromPlayerDetails(IPlayerDetails details)
        {
            if (details == null)
            {
                return null;
            }

            if (details.Product != null)
            {
                return FromProduct(details.Product);
            }

            string artwork = details.Artwork == null ? null : details.Artwork.OriginalString;
            return new PlaylistSong
            {
                Id = details.SongId,
                Name = details.SongName,
                Duration = details.Duration,
                AlbumId = details.AlbumId,
                AlbumName = details.AlbumName,
                ArtistId = details.ArtistId,
                ArtistName = details.ArtistName,
                ParentalAdvisory = details.ParentalAdvisory,
                Thumb100Uri = artwork,
                Thumb200Uri = artwork,
                Thumb320Uri = artwork,
                Thumb640Uri = artwork,
            };
        }

        public Product ToProduct()
        {
            return new Song
            {
                Id = Id,
                Name = Name,
                Duration = Duration,
                TrackIndex = TrackIndex,
                AlbumId = AlbumId,
                AlbumName = AlbumName,
                ArtistId = ArtistId,
                ArtistName = ArtistName,
                VariousArtists = VariousArtists,
                ParentalAdvisory = ParentalAdvisory,
                Thumb100Uri = Thumb100Uri,
                Thumb200Uri = Thumb200Uri,
                Thumb320Uri = Thumb320Uri,
            }.ToProduct();
        }
    }
}
