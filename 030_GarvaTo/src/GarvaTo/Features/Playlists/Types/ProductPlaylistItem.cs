/*
 * Wraps a store Product together with a chosen sound quality as a playlist item. Most metadata
 * members guard against a null product and return null or an empty string. Source, GenreName,
 * AlbumName and ToString do not guard, so they expect IsValid to be true. The chosen quality
 * selects which source URI plays, and ChangeQuality can change it later. ToJToken and FromJToken
 * round-trip the item through a JObject with Quality, Product and an optional NextArtwork key. A
 * thumbnails object is added to the product JSON when it has none.
 */
namespace GarvaTo.Features.Playlists.Types
{
    using System;
    using GarvaTo.Features.Extensions;
    using Nokia.Music.Features.Helpers;
    using GarvaTo.Features.Playlists;
    using Nokia.Music.Private.Commands;
    using Nokia.Music.Private.Types.Advertising.Vast;
    using Nokia.Music.Types;
    using Newtonsoft.Json.Linq;

    public sealed class ProductPlaylistItem : IPlaylistItem
    {
        private const string StreamingSourceStart = "http";
        public const string ProductKey = "Product";
        public const string NextArtworkKey = "NextArtwork";
        public const string QualityKey = "Quality";

        private readonly Product _product;
        /// <summary>
        /// This field is not readonly because ChangeQuality replaces it. Source reads it on every
        /// call.
        /// </summary>
        private SoundQuality _quality;

        public ProductPlaylistItem(Product product, SoundQuality quality)
        {
            _product = product;
            _quality = quality;
        }

        public bool HasStoreEntityId
        {
            get {  return true; }
        }

        public string Name
        {
            get { return _product == null ? null : _product.Name; }
        }

        public string ArtistId
        {
            get
            {
                // A null product gives an empty string here, while Name and StoreId give null
                // instead.
                var artistId = string.Empty;
                if (_product != null)
                {
                    artistId = _product.GetMainArtist().Id;
                }

                return artistId;
            }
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
            get
            {
                var albumId = string.Empty;
                if (_product != null && _product.TakenFrom != null)
                {
                    albumId = _product.TakenFrom.Id;
                }

                return albumId;
            }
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

        public Uri NextArtwork { get; set; }

        public Uri Source
        {
            // High uses HighQualitySource and falls back to StandardSource when that is null. Any
            // other quality always uses StandardSource. For example, with High and no high-quality
            // URI, the standard one is returned.
            get { return _quality == SoundQuality.High ? _product.HighQualitySource ?? _product.StandardSource : _product.StandardSource; }
        }

        public bool IsStreaming
        {
            // A null Source or null OriginalString gives false. A relative path or a "file:" URI
            // also gives false.
            get { return Source?.OriginalString?.StartsWith(StreamingSourceStart, StringComparison.OrdinalIgnoreCase) ?? false; }
        }

        public string GenreName
        {
            get
            {
                // A null or empty genre array gives an empty string. Otherwise only the first
                // genre's name is used.
                if (_product.Genres == null || _product.Genres.Length < 1)
                {
                    return string.Empty;
                }

                return _product.Genres[0].Name;
            }
        }

        public string AlbumName
        {
            get { return _product.TakenFrom == null ? string.Empty : _product.TakenFrom.Name; }
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", _product.Id, _product.Name);
        }

        public bool IsValid
        {
            // Only a null product makes an item invalid. FromJToken creates such an item when the
            // "Product" key is absent.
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

        public JToken ToJToken()
        {
            // Quality is stored here, and FromJToken reads it back as an int.
            var result = new JObject
                         {
                            { QualityKey, new JValue(Quality)},
                             { ProductKey, GetProductJToken()}
                         };
                        

            if (NextArtwork != null)
            {
                result.Add(NextArtworkKey, NextArtwork.OriginalString);
            }

            return result;
        }

        private JToken GetProductJToken()
        {
            var productJson = Product.ToJToken();
            // The thumbnails object is built only when the product's own JSON has none. It is
            // keyed by size and skips null URIs. For example, if only Thumb100Uri and Thumb320Uri
            // are set, it gets just the "100x100" and "320x320" properties.
            if (productJson["thumbnails"] == null)
            {
                var thumbs = new JObject();
                AddThumb(Product.Thumb50Uri, "50x50", ref thumbs);
                AddThumb(Product.Thumb100Uri, "100x100", ref thumbs);
                AddThumb(Product.Thumb120Uri, "120x120", ref thumbs);
                AddThumb(Product.Thumb200Uri, "200x200", ref thumbs);
                AddThumb(Product.Thumb320Uri, "320x320", ref thumbs);
                productJson["thumbnails"] = thumbs;
            }

            return productJson;
        }

        private void AddThumb(Uri uri, string jsonKey, ref JObject json)
        {
            if (uri != null)
            {
                json.Add(new JProperty(jsonKey, uri.OriginalString));
            }
        }

        public static ProductPlaylistItem FromJToken(JToken jtoken)
        {
            // The stored number is turned into a string and parsed into the enum, falling back to
            // SoundQuality's default. A missing Quality key reads as 0 through Json.NET's
            // Value<int>.
            var quality = jtoken.Value<int>(QualityKey).ToString().ParseEnumOrDefault<SoundQuality>(default(SoundQuality));

            Product item = null;
            var productToken = jtoken[ProductKey];

            if (productToken != null)
            {
                // When the "Product" key is missing, item stays null and the result has IsValid
                // false.
                item = Product.FromJTokenPrivate(productToken);                
            }

            Uri nextArtwork = null;
            var nextArt = jtoken[NextArtworkKey];
            
            if (nextArt != null)
            {
                nextArtwork = nextArt.Value<string>().AsUri();
            }

            return new ProductPlaylistItem(item, quality) { NextArtwork = nextArtwork };
        }
    }
}
