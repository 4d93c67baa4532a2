/*
 * Presents a store product as a playlist entry, with the chosen sound quality deciding which of
 * its sources plays. Most metadata reads tolerate a null product and fall back to null or empty
 * strings. Source, GenreName, AlbumName and ToString read the product directly, so they expect a
 * valid item. Quality is the only mutable state. ToJToken and FromJToken save and rebuild an entry
 * as a quality number plus the product's JSON, and a thumbnails object is filled in when the
 * product JSON lacks one.
 */
namespace GarvaTo.Features.Playlists
{
    using System;
    using GarvaTo.Features.Extensions;
    using GarvaTo.Internal;
    using GarvaTo.Private.Commands;
    using GarvaTo.Types;
    using Newtonsoft.Json.Linq;

    public sealed class ProductPlaylistItem : IPlaylistItem
    {
        private readonly Product _product;
        /// <summary>
        /// Not readonly: ChangeQuality replaces it, which changes what Source returns on the next
        /// read.
        /// </summary>
        private SoundQuality _quality;

        public ProductPlaylistItem(Product product, SoundQuality quality)
        {
            _product = product;
            _quality = quality;
        }

        public bool HasStoreEntityId
        {
            get
            {
                return true;
            }
        }

        public string Name
        {
            get
            {
                return _product == null ? null : _product.Name;
            }
        }

        public string ArtistId
        {
            get
            {
                // Starts empty, so a missing product or an empty performer list gives an empty
                // string, whereas Name returns null for a missing product. Only the first
                // performer is used.
                string artistId = string.Empty;

                if (_product != null && _product.Performers != null && _product.Performers.Length > 0)
                {
                    artistId = _product.Performers[0].Id;
                }

                return artistId;
            }
        }

        public Product Product
        {
            get
            {
                return _product;
            }
        }

        public string ArtistName
        {
            get
            {
                return _product == null ? null : _product.ArtistName;
            }
        }

        public string AlbumId
        {
            get
            {
                // Same pattern as ArtistId: an empty string unless the product has a TakenFrom
                // album.
                string id = string.Empty;

                if (_product != null && _product.TakenFrom != null)
                {
                    id = _product.TakenFrom.Id;
                }

                return id;
            }
        }

        public string StoreId
        {
            get
            {
                return _product == null ? null : _product.Id;
            }
        }

        public bool ParentalAdvisory
        {
            get
            {
                return _product != null && _product.ParentalAdvisory;
            }
        }

        public bool CanSeek
        {
            get
            {
                return false;
            }
        }

        public bool CanPurchase
        {
            get
            {
                return true;
            }
        }

        public Uri Artwork
        {
            get
            {
                return _product == null ? null : _product.Thumb320Uri;
            }
        }

        /// <summary>
        /// HighQuality prefers HighQualitySource and falls back to StandardSource when that is
        /// null; any other quality uses StandardSource. Example: HighQuality with no high-quality
        /// source plays StandardSource.
        /// </summary>
        public Uri Source
        {
            get { return _quality == SoundQuality.HighQuality ? _product.HighQualitySource ?? _product.StandardSource : _product.StandardSource; }
        }

        public string GenreName
        {
            get
            {
                if (_product.Genres != null && _product.Genres.Length > 0)
                {
                    return _product.Genres[0].Name;
                }

                return string.Empty;
            }
        }

        public string AlbumName
        {
            get
            {
                return _product.TakenFrom == null ? string.Empty : _product.TakenFrom.Name;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", _product.Id, _product.Name);
        }

        /// <summary>
        /// Checks only that a product exists; a product with no sources still counts as valid.
        /// </summary>
        public bool IsValid
        {
            get 
            { 
                return _product != null;
            }
        }

        public static string ProductKey
        {
            get { return "Product"; }
        }

        public static string QualityKey
        {
            get { return "Quality"; }
        }

        public SoundQuality Quality
        {
            get { return _quality; }
        }

        public void ChangeQuality(SoundQuality quality)
        {
            _quality = quality;
        }

        public JToken ToJToken()
        {
            return new JObject()
            {
                { QualityKey, new JValue(Quality) },
                { ProductKey, GetProductJToken() }
            };
        }

        /// <summary>
        /// Thumbnails are added only when the product JSON has none. Each non-null thumbnail URI
        /// from 50x50 up to 320x320 is written under its size key as its original string, and null
        /// ones are skipped.
        /// </summary>
        private JToken GetProductJToken()
        {
            var productJToken = Product.ToJToken(false, false);
            var thumbsToken = productJToken["thumbnails"];

            if (thumbsToken == null)
            {
                var thumbsJson = new JObject();
                AddThumb(Product.Thumb50Uri, "50x50", ref thumbsJson);
                AddThumb(Product.Thumb100Uri, "100x100", ref thumbsJson);
                AddThumb(Product.Thumb120Uri, "120x120", ref thumbsJson);
                AddThumb(Product.Thumb200Uri, "200x200", ref thumbsJson);
                AddThumb(Product.Thumb320Uri, "320x320", ref thumbsJson);
                productJToken["thumbnails"] = thumbsJson;
            }

            return productJToken;
        }

        private void AddThumb(Uri uri, string jsonKey, ref JObject json)
        {
            if (uri != null)
            {
                json.Add(new JProperty(jsonKey, uri.OriginalString));
            }
        }

        /// <summary>
        /// Quality is read as an int, turned into text and parsed back to the enum, falling back to
        /// the default SoundQuality when parsing fails. A missing Product key leaves product null,
        /// which gives an invalid entry.
        /// </summary>
        public static ProductPlaylistItem FromJToken(JToken jtoken)
        {
            var quality = Nokia.Music.Features.Helpers.EnumHelper.ParseEnumOrDefault(jtoken.Value<int>(QualityKey).ToString(), default(SoundQuality));
            Product product = null;
            var productToken = jtoken[ProductKey];

            if (productToken != null)
            {
                product = Product.FromJTokenPrivate(productToken, (IMusicClientSettings)null);
            }

            return new ProductPlaylistItem(product, quality);
        }
    }
}
