using System;
using System.Collections.Generic;

namespace Nokia.Service.Media.Types.Store
{
    /// <summary>
    /// A store item that can be bought and downloaded (a song or an album).
    /// </summary>
    public interface IStoreDownloadableItem : IStoreItem
    {
        string ArtistId { get; set; }

        IList<string> ArtistIds { get; set; }

        string ArtistName { get; set; }

        IList<string> ArtistNames { get; set; }

        string Artwork50x50 { get; set; }

        string Artwork200x200 { get; set; }

        /// <summary>
        /// Gets the largest artwork there is.
        /// </summary>
        string Artwork { get; }

        bool VariousArtists { get; set; }

        string Category { get; set; }

        string GenreId { get; set; }

        string GenreName { get; set; }

        string Label { get; set; }

        string PriceCurrency { get; set; }

        double PriceValue { get; set; }

        string SellerStatement { get; set; }

        DateTime? StreetReleaseDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the item can be bought as a permanent download.
        /// </summary>
        bool AvailableAsAlc { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the item can be downloaded with a subscription.
        /// </summary>
        bool AvailableAsCwm { get; set; }

        string AlcFileType { get; set; }

        string CwmFileType { get; set; }
    }
}
