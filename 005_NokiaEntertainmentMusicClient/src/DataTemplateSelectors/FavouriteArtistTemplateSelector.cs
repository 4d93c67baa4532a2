/*
 * Picks the add-artist template for FavouriteArtistPlaceholder items and the default favourite
 * artist template for all other items, null included.
 */
using Nokia.Entertainment.Music.Client.Models.Favourites;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.DataTemplateSelectors
{
    internal sealed class FavouriteArtistTemplateSelector : DataTemplateSelector
    {
        #region Properties
        public DataTemplate DefaultFavouriteArtistTemplate { get; set; }

        public DataTemplate AddFavouriteArtistTemplate { get; set; }
        #endregion
        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // The placeholder is recognised by type alone, so its contents play no part in the
            // choice.
            if (item is FavouriteArtistPlaceholder)
            {
                return AddFavouriteArtistTemplate;
            }

            return DefaultFavouriteArtistTemplate;
        }
    }
}
