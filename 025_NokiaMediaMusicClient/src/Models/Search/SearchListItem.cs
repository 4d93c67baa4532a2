using System;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.Search
{
    /// <summary>
    /// One entry of a store search's result list: an artist, product or mix as the service
    /// returned it, with the texts the list shows.
    /// </summary>
    public sealed class SearchListItem : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets whether the item (a mix) is kept on the phone for offline play; the list marks such
        /// mixes.
        /// </summary>
        public bool IsOffline
        {
            get
            {
                var mix = Item as Mix;
                return mix != null && mix.IsOffline;
            }

            set
            {
                var mix = Item as Mix;
                if (mix != null && mix.IsOffline != value)
                {
                    mix.IsOffline = value;
                    var handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new System.ComponentModel.PropertyChangedEventArgs("IsOffline"));
                    }
                }
            }
        }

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

                return Item is Nokia.Music.Types.Artist ? "Artist" : Item is Mix ? "Mix" : null;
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
