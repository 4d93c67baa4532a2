/*
 * Adapts a catalogue Product to the playlist item interface by reading values from the product.
 * Several getters fall back to null or an empty string when the product or a nested value is
 * missing. The sound quality can be replaced through ChangeQuality and decides which stream Source
 * returns.
 */
using System;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Playlists
{
    public sealed class ProductPlaylistItem : IPlaylistItem
    {
        private readonly Product _product;
        /// <summary>
        /// Not readonly because ChangeQuality replaces it after construction.
        /// </summary>
        private SoundQuality _quality;

        public ProductPlaylistItem(Product product, SoundQuality quality)
        {
            _product = product;
            _quality = quality;
        }

        public bool HasStoreEntityId
        {
            get { return true; }
        }

        public string Name
        {
            get { return _product == null ? null : _product.Name; }
        }

        public string ArtistId
        {
            // Only the first performer's Id is used; a product with a null or empty performer list
            // gives an empty string rather than null.
            get { return _product != null && _product.Performers != null && _product.Performers.Length > 0 ? _product.Performers[0].Id : String.Empty; }
        }

        public Product Product
        {
            get { return _product; }
        }

        public string ArtistName
        {
            get { return _product == null ? null : _product.ArtistName; }
        }

        public string AlbumId
        {
            get { return _product != null && _product.TakenFrom != null ? _product.TakenFrom.Id : String.Empty; }
        }

        public string StoreId
        {
            get { return _product == null ? null : _product.Id; }
        }

        public bool ParentalAdvisory
        {
            get { return _product != null && _product.ParentalAdvisory; }
        }

        public bool CanSeek
        {
            get { return false; }
        }

        public bool CanPurchase
        {
            get { return true; }
        }

        public Uri Artwork
        {
            get { return _product == null ? null : _product.Thumb320Uri; }
        }

        public Uri Source
        {
            get
            {
                // Any quality other than High gets the standard source; High prefers the
                // high-quality source and falls back to the standard one when that is null.
                if (_quality != SoundQuality.High)
                {
                    return _product.StandardSource;
                }
                return _product.HighQualitySource ?? _product.StandardSource;
            }
        }
        
        public string GenreName
        {
            // Only the first genre's name is used; a null or empty genre list gives an empty
            // string.
            get { return _product.Genres != null && _product.Genres.Length > 0 ? _product.Genres[0].Name : String.Empty; }
        }

        public string AlbumName
        {
            get
            {
                return _product.TakenFrom == null ? String.Empty : _product.TakenFrom.Name;
            }
        }

        public override string ToString()
        {
            return String.Format("{0}:{1}", _product.Id, _product.Name);
        }

        public bool IsValid
        {
            // Valid here means only that a product was supplied; nothing inside it is checked.
            get { return _product != null; }
        }

        public SoundQuality Quality
        {
            get { return _quality; }
        }

        public void ChangeQuality(SoundQuality quality)
        {
            _quality = quality;
        }
    }
}
