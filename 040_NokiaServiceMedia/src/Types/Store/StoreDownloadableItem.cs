using System;
using System.Collections.Generic;

namespace Nokia.Service.Media.Types.Store
{
    /// <summary>
    /// Base of the store's songs and albums.
    /// </summary>
    public abstract class StoreDownloadableItem : StoreItem, IStoreDownloadableItem
    {
        public string ArtistId { get; set; }

        public IList<string> ArtistIds { get; set; }

        public string ArtistName { get; set; }

        public IList<string> ArtistNames { get; set; }

        public string Artwork50x50 { get; set; }

        public string Artwork200x200 { get; set; }

        public string Artwork
        {
            get { return Artwork200x200 ?? Artwork120x120 ?? Artwork100x100 ?? Artwork50x50; }
        }

        public bool VariousArtists { get; set; }

        public string Category { get; set; }

        public string GenreId { get; set; }

        public string GenreName { get; set; }

        public string Label { get; set; }

        public string PriceCurrency { get; set; }

        public double PriceValue { get; set; }

        public string SellerStatement { get; set; }

        public DateTime? StreetReleaseDate { get; set; }

        public bool AvailableAsAlc { get; set; }

        public bool AvailableAsCwm { get; set; }

        public string AlcFileType { get; set; }

        public string CwmFileType { get; set; }

        public override string ToString()
        {
            return string.Format("{0} - {1}", ArtistName, Name);
        }
    }
}
