/*
 * Converts a music-service Product into the store song and store album models, copying scalar
 * fields and flattening nested parts. The first performer and first genre become single id and
 * name fields, all performers become parallel id and name lists, thumbnail URIs become
 * absolute-URI strings, and a missing price, sequence, duration or track count becomes 0. Both
 * methods return null for a null product and otherwise build a new object on each call, with no
 * shared state. They differ in their fixed file-type strings, the album's fallback artist name,
 * and the album-only AvailableAsAlc and TrackCount fields.
 */
using System.Linq;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Store;

namespace Nokia.Media.AudioAgent.Core.Models.Radio
{
    public static class ProductExtensions
    {
        /// <summary>
        /// Builds a song model in which the performer list drives three fields at once. With
        /// performers A and B, ArtistId is A's id and ArtistIds is [A.Id, B.Id]. An empty array
        /// gives a null ArtistId but empty lists, and a null array gives nulls throughout.
        /// </summary>
        public static IStoreSong ToStoreSong(this Product product)
        {
            // A null product maps to null rather than throwing, so callers can pass lookups that
            // may have failed.
            if (product == null)
            {
                return null;
            }

            // Both file types are fixed to "mp3" for songs. A product without a Price gets a null
            // currency and a value of 0, and TakenFrom contributes only its id and name.
            var result = new StoreSong
            {
                Id = product.Id,
                Name = product.Name,
                ArtistId = (product.Performers != null) && (product.Performers.Any()) ? product.Performers[0].Id : null,
                ArtistIds = product.Performers != null ? product.Performers.Select(x => x.Id).ToList() : null,
                ArtistName = product.ArtistName,
                ArtistNames = product.Performers != null ? product.Performers.Select(x => x.Name).ToList() : null,
                Artwork100x100 = product.Thumb100Uri != null ? product.Thumb100Uri.AbsoluteUri : null,
                Artwork200x200 = product.Thumb200Uri != null ? product.Thumb200Uri.AbsoluteUri : null,
                Artwork120x120 = product.Thumb120Uri != null ? product.Thumb120Uri.AbsoluteUri : null,
                Artwork50x50 = product.Thumb50Uri != null ? product.Thumb50Uri.AbsoluteUri : null,
                VariousArtists = product.VariousArtists,
                Category = product.Category.ToString(),
                GenreId = (product.Genres != null) && (product.Genres.Any()) ? product.Genres[0].Id : null,
                GenreName = (product.Genres != null) && (product.Genres.Any()) ? product.Genres[0].Name : null,
                Label = product.Label,
                PriceCurrency = product.Price != null ? product.Price.Currency : null,
                PriceValue = product.Price != null ? product.Price.Value : 0,
                SellerStatement = product.SellerStatement,
                StreetReleaseDate = product.StreetReleaseDate,
                TakenFromId = product.TakenFrom != null ? product.TakenFrom.Id : null,
                CwmFileType = "mp3",
                AlcFileType = "mp3",
                TakenFrom = product.TakenFrom != null ? product.TakenFrom.Name : null,
                Sequence = product.Sequence ?? 0,
                Duration = product.Duration ?? 0
            };

            return result;
        }

        /// <summary>
        /// artistName is used only when the product's own ArtistName is null or empty. For example,
        /// passing "X" for a product whose ArtistName is "" stores "X".
        /// </summary>
        public static IStoreAlbum ToStoreAlbum(this Product product, string artistName = null)
        {
            if (product == null)
            {
                return null;
            }

            // AvailableAsAlc is true whenever any Price object is present, whatever its value.
            // Unlike songs, albums get "wma" as CwmFileType.
            var result = new StoreAlbum
            {
                Id = product.Id,
                Name = product.Name,
                ArtistId = (product.Performers != null) && (product.Performers.Length > 0) ? product.Performers[0].Id : null,
                ArtistIds = product.Performers != null ? product.Performers.Select(x => x.Id).ToList() : null,
                ArtistName = string.IsNullOrEmpty(product.ArtistName) ? artistName : product.ArtistName,
                ArtistNames = product.Performers != null ? product.Performers.Select(x => x.Name).ToList() : null,
                Artwork100x100 = product.Thumb100Uri != null ? product.Thumb100Uri.AbsoluteUri : null,
                Artwork200x200 = product.Thumb200Uri != null ? product.Thumb200Uri.AbsoluteUri : null,
                Artwork120x120 = product.Thumb120Uri != null ? product.Thumb120Uri.AbsoluteUri : null,
                Artwork50x50 = product.Thumb50Uri != null ? product.Thumb50Uri.AbsoluteUri : null,
                VariousArtists = product.VariousArtists,
                Category = product.Category.ToString(),
                GenreId = (product.Genres != null) && (product.Genres.Length > 0) ? product.Genres[0].Id : null,
                GenreName = (product.Genres != null) && (product.Genres.Length > 0) ? product.Genres[0].Name : null,
                Label = product.Label,
                PriceCurrency = product.Price != null ? product.Price.Currency : null,
                PriceValue = product.Price != null ? product.Price.Value : 0,
                SellerStatement = product.SellerStatement,
                StreetReleaseDate = product.StreetReleaseDate,
                AvailableAsAlc = product.Price != null,
                TrackCount = product.TrackCount ?? 0,
                CwmFileType = "wma",
                AlcFileType = "mp3"
            };

            return result;
        }
    }
}
