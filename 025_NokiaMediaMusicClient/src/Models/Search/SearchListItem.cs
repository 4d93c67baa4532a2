using System;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.Search
{
    /// <summary>
    /// One entry of a store search's result list: an artist, product or mix as the service
    /// returned it, with the texts the list shows.
    /// </summary>
    public sealed class SearchListItem
    {
        public SearchListItem(MusicItem item)
        {
            Item = item;
        }

        /// <summary>
        /// Gets the service's item.
        /// </summary>
        public MusicItem Item { get; private set; }

        public string Name
        {
            get { return Item != null ? Item.Name : null; }
        }

        /// <summary>
        /// Gets the second line: a product's artist, or what kind of item it is.
        /// </summary>
        public string Description
        {
            get
            {
                var product = Item as Product;
                if (product != null)
                {
                    return string.IsNullOrEmpty(product.ArtistName) ? product.Category.ToString() : product.ArtistName;
                }

                return Item is Artist ? "Artist" : Item is Mix ? "Mix" : null;
            }
        }

        public Uri Thumbnail
        {
            get { return Item != null ? Item.Thumb100Uri : null; }
        }

        public override string ToString()
        {
            return Description == null ? Name : Name + " - " + Description;
        }
    }
}
