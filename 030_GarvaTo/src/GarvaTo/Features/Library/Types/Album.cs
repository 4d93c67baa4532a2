using System.Globalization;
using GarvaTo.Strings;
using Nokia.Music.Types;

namespace GarvaTo.Features.Library.Types
{
    /// <summary>
    /// An album of the user's library, with how many of its tracks the library holds.
    /// </summary>
    public class Album : LibraryItemBase, IAlbum
    {
        private int _availableTrackCount;

        public string ArtistId { get; set; }

        public string ArtistName { get; set; }

        public int TrackCount { get; set; }

        public bool VariousArtists { get; set; }

        public int AvailableTrackCount
        {
            get { return _availableTrackCount; }
            set
            {
                if (SetProperty(ref _availableTrackCount, value))
                {
                    OnPropertyChanged("AvailableTrackCountText");
                }
            }
        }

        /// <summary>
        /// Gets the "n tracks" line of the album.
        /// </summary>
        public string AvailableTrackCountText
        {
            get
            {
                string format = AvailableTrackCount == 1 ? Translation.C_OfflineAlbumsTrackCountSingular : Translation.C_OfflineAlbumsTrackCountPlural;
                return string.Format(CultureInfo.CurrentCulture, format ?? "{0}", AvailableTrackCount);
            }
        }

        /// <summary>
        /// Gets the artist to open from the album; none for a various-artists album.
        /// </summary>
        public string DetailArtistId
        {
            get { return VariousArtists ? null : ArtistId; }
        }

        public static Album FromProduct(Product product)
        {
            if (product == null)
            {
                return null;
            }

            Product album = product.Category == Category.Track && product.TakenFrom != null ? product.TakenFrom : product;
            Nokia.Music.Types.Artist artist = album.Performers != null && album.Performers.Length > 0 ? album.Performers[0] : product.GetMainArtist();
            return new Album
            {
                Id = album.Id,
                Name = album.Name,
                SortName = album.Name,
                ArtistId = artist.Id,
                ArtistName = artist.Name,
                TrackCount = album.TrackCount ?? (album.Tracks != null ? album.Tracks.Count : 0),
                VariousArtists = album.VariousArtists,
                Thumb50Uri = LibraryThumbnails.ToText(album.Thumb50Uri),
                Thumb100Uri = LibraryThumbnails.ToText(album.Thumb100Uri),
                Thumb200Uri = LibraryThumbnails.ToText(album.Thumb200Uri),
                Thumb320Uri = LibraryThumbnails.ToText(album.Thumb320Uri),
                Thumb640Uri = LibraryThumbnails.ToText(album.Thumb320Uri),
            };
        }
    }
}
