using System;
using System.Linq;
using GarvaTo.Features.Download;
using Newtonsoft.Json.Linq;
using Nokia.Music.Private.Types.Playlists;
using Nokia.Music.Types;

namespace GarvaTo.Features.Library.Types
{
    /// <summary>
    /// A song of the user's library (saved or offline). Its stored columns come from the Song
    /// and MetadataItem tables; the download state is kept while the app runs.
    /// </summary>
    public class Song : LibraryItemBase, ISong
    {
        private DownloadStatus _downloadStatus;
        private double _downloadProgress;

        public TimeSpan Duration { get; set; }

        public string FilePath { get; set; }

        public int TrackIndex { get; set; }

        public string ArtistId { get; set; }

        public string ArtistName { get; set; }

        public string AlbumId { get; set; }

        public string AlbumName { get; set; }

        public string AlbumArtistId { get; set; }

        public bool VariousArtists { get; set; }

        public bool ParentalAdvisory { get; set; }

        public Uri ArtworkUri { get; set; }

        /// <summary>
        /// Gets the second line shown under the song's name: its artist.
        /// </summary>
        public string DisplayText
        {
            get { return ArtistName; }
        }

        public DownloadStatus DownloadStatus
        {
            get { return _downloadStatus; }
            set { SetProperty(ref _downloadStatus, value); }
        }

        public double DownloadProgress
        {
            get { return _downloadProgress; }
            set { SetProperty(ref _downloadProgress, value); }
        }

        /// <summary>
        /// Builds a library song from a catalogue track; the album comes from the track's
        /// TakenFrom and the artist from its main performer.
        /// </summary>
        /// <param name="product">The catalogue track.</param>
        /// <param name="trackIndex">The position to store when the track has no sequence number.</param>
        /// <param name="availableOffline">Whether the song is to be offered for playing offline.</param>
        public static Song FromProduct(Product product, int trackIndex = 0, bool availableOffline = true)
        {
            if (product == null)
            {
                return null;
            }

            Nokia.Music.Types.Artist artist = product.GetMainArtist();
            Product album = product.TakenFrom;
            Uri artwork = product.Thumb320Uri ?? (album != null ? album.Thumb320Uri : null);
            return new Song
            {
                Id = product.Id,
                Name = product.Name,
                SortName = product.Name,
                Duration = TimeSpan.FromSeconds(product.Duration ?? 0),
                TrackIndex = product.Sequence ?? trackIndex,
                ArtistId = artist.Id,
                ArtistName = artist.Name,
                AlbumId = album != null ? album.Id : null,
                AlbumName = album != null ? album.Name : null,
                AlbumArtistId = album != null && album.Performers != null && album.Performers.Length > 0 ? album.Performers[0].Id : artist.Id,
                VariousArtists = product.VariousArtists || (album != null && album.VariousArtists),
                ParentalAdvisory = product.ParentalAdvisory,
                Thumb50Uri = LibraryThumbnails.ToText(product.Thumb50Uri ?? (album != null ? album.Thumb50Uri : null)),
                Thumb100Uri = LibraryThumbnails.ToText(product.Thumb100Uri ?? (album != null ? album.Thumb100Uri : null)),
                Thumb200Uri = LibraryThumbnails.ToText(product.Thumb200Uri ?? (album != null ? album.Thumb200Uri : null)),
                Thumb320Uri = LibraryThumbnails.ToText(artwork),
                Thumb640Uri = LibraryThumbnails.ToText(artwork),
                ArtworkUri = artwork,
                IsAvailable = availableOffline,
            };
        }

        /// <summary>
        /// Reads a song written by <see cref="WriteTo"/>.
        /// </summary>
        public static Song FromJToken(JObject json)
        {
            if (json == null)
            {
                return null;
            }

            return new Song
            {
                Id = json.Value<string>("Id"),
                Name = json.Value<string>("Name"),
                SortName = json.Value<string>("SortName"),
                Duration = TimeSpan.FromTicks(json.Value<long?>("Duration") ?? 0),
                FilePath = json.Value<string>("FilePath"),
                TrackIndex = json.Value<int?>("TrackIndex") ?? 0,
                ArtistId = json.Value<string>("ArtistId"),
                ArtistName = json.Value<string>("ArtistName"),
                AlbumId = json.Value<string>("AlbumId"),
                AlbumName = json.Value<string>("AlbumName"),
                AlbumArtistId = json.Value<string>("AlbumArtistId"),
                VariousArtists = json.Value<bool?>("VariousArtists") ?? false,
                ParentalAdvisory = json.Value<bool?>("ParentalAdvisory") ?? false,
                Thumb100Uri = json.Value<string>("Thumb100Uri"),
                Thumb200Uri = json.Value<string>("Thumb200Uri"),
                Thumb320Uri = json.Value<string>("Thumb320Uri"),
                Thumb640Uri = json.Value<string>("Thumb640Uri"),
                ArtworkUri = LibraryThumbnails.ToUri(json.Value<string>("ArtworkUri")),
            };
        }

        public void WriteTo(JObject json)
        {
            json["Id"] = Id;
            json["Name"] = Name;
            json["SortName"] = SortName;
            json["Duration"] = Duration.Ticks;
            json["FilePath"] = FilePath;
            json["TrackIndex"] = TrackIndex;
            json["ArtistId"] = ArtistId;
            json["ArtistName"] = ArtistName;
            json["AlbumId"] = AlbumId;
            json["AlbumName"] = AlbumName;
            json["AlbumArtistId"] = AlbumArtistId;
            json["VariousArtists"] = VariousArtists;
            json["ParentalAdvisory"] = ParentalAdvisory;
            json["Thumb100Uri"] = Thumb100Uri;
            json["Thumb200Uri"] = Thumb200Uri;
            json["Thumb320Uri"] = Thumb320Uri;
            json["Thumb640Uri"] = Thumb640Uri;
            json["ArtworkUri"] = LibraryThumbnails.ToText(ArtworkUri);
        }

        /// <summary>
        /// The song as a catalogue track (id, name, length, artist and album).
        /// </summary>
        public Product ToProduct()
        {
            return new Product
            {
                Id = Id,
                Name = Name,
                Duration = (int)Duration.TotalSeconds,
                Sequence = TrackIndex,
                ParentalAdvisory = ParentalAdvisory,
                VariousArtists = VariousArtists,
                Performers = new[] { new Nokia.Music.Types.Artist { Id = ArtistId, Name = ArtistName } },
                TakenFrom = AlbumId == null ? null : new Product { Id = AlbumId, Name = AlbumName },
                Thumb100Uri = LibraryThumbnails.ToUri(Thumb100Uri),
                Thumb200Uri = LibraryThumbnails.ToUri(Thumb200Uri),
                Thumb320Uri = LibraryThumbnails.ToUri(Thumb320Uri),
            };
        }

        public PlaylistItem ToPlaylistItem()
        {
            return new PlaylistItem(ToProduct());
        }

        public override bool Equals(object obj)
        {
            ISong other = obj as ISong;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id == null ? 0 : Id.GetHashCode();
        }
    }
}
