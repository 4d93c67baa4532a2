/*
 * Shows the add-to-PlayMe placeholder button with AddPlayMeTemplate and every other item, null
 * included, with the default favourite artist template.
 */
using Nokia.Entertainment.Music.Client.ViewModels.Favourites;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.DataTemplateSelectors
{
    internal sealed class FavouriteArtistForPlayMeTemplateSelector : DataTemplateSelector
    {
        #region Properties
        public DataTemplate DefaultFavouriteArtistTemplate { get; set; }

        public DataTemplate AddPlayMeTemplate { get; set; }

        #endregion

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // A type test only, so a subclass of the placeholder also gets the add template and
            // the placeholder's contents play no part.
            if (item is AddFavouritesForPlayMeViewModel.PlayMePlaceholderButton)
            {
                return AddPlayMeTemplate;
            }

            return DefaultFavouriteArtistTemplate;
        }
    }
}
