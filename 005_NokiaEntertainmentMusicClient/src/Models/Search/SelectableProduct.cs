/*
 * Adapts a Product to ISelectable for search results, passing through name, id, price, category,
 * parental advisory and artist name, and deriving artwork, genre and album strings. Selection
 * always reads false, and setting it has no effect.
 */
namespace Nokia.Entertainment.Music.Client.Models.Search
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    using Nokia.Music.Types;

    internal sealed class SelectableProduct : ISelectable
    {
        private readonly Product _product;

        /// <summary>
        /// Null is rejected here so the getters can use _product directly.
        /// </summary>
        public SelectableProduct(Product product)
        {
            if (product == null)
            {
                throw new ArgumentNullException("product");
            }

            this._product = product;
        }

        public string Name
        {
            get
            {
                return this._product.Name;
            }
        }

        public string Id
        {
            get
            {
                return this._product.Id;
            }
        }

        public string Artwork200x200
        {
            get
            {
                // Null when the product has no 200-pixel thumbnail; otherwise the URI text
                // unchanged.
                return this._product.Thumb200Uri != null ? this._product.Thumb200Uri.OriginalString : null;
            }
        }

        public string Genre
        {
            get
            {
                // Takes only the first genre; an empty list gives null.
                Genre firstGenre = this._product.Genres.FirstOrDefault();
                return firstGenre != null ? firstGenre.Name : null;
            }
        }

        public bool ParentalAdvisory
        {
            get
            {
                return this._product.ParentalAdvisory;
            }
        }

        public Category Category
        {
            get
            {
                return this._product.Category;
            }
        }

        public string Album
        {
            get
            {
                // Exposes the name of the product recorded in TakenFrom as the album; null when
                // TakenFrom is unset.
                return this._product.TakenFrom != null ? this._product.TakenFrom.Name : null;
            }
        }

        public Price Price
        {
            get
            {
                return this._product.Price;
            }
        }

        public string ArtistName
        {
            get
            {
                return this._product.ArtistName;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fixed at false; assignments are ignored.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
    }
}
