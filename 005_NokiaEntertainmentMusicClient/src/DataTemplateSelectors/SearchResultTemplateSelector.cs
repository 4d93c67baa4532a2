/*
 * Selects a search result template by the item's runtime type: radio stations, artists and
 * products each get their own template, with products further split by category, and anything
 * unmatched falls back to DefaultTemplate.
 */
using PublicProduct = Nokia.Music.Types.Product;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Nokia.Entertainment.Music.Client.Models.Search;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.DataTemplateSelectors
{
    internal sealed class SearchResultTemplateSelector : DataTemplateSelector
    {
        #region Properties
        public DataTemplate DefaultTemplate { get; set; }

        public DataTemplate AlbumTemplate { get; set; }

        public DataTemplate SongTemplate { get; set; }

        public DataTemplate ArtistTemplate { get; set; }

        public DataTemplate RadioTemplate { get; set; }
        #endregion

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // Checks run in this order and the first match wins, so an item that passes more than
            // one test gets the earlier template.
            if (item is ObservableRadioStation)
            {
                return RadioTemplate;
            } 
            
            if(item is SelectableArtist)
            {
                return ArtistTemplate;
            }

            var selectableProduct = item as SelectableProduct;
            if (selectableProduct != null)
            {
                // Albums and singles share AlbumTemplate, tracks get SongTemplate, and any other
                // category drops through to DefaultTemplate.
                if (selectableProduct.Category == Category.Album)
                {
                    return AlbumTemplate;
                } 
                
                if (selectableProduct.Category == Category.Single)
                {
                    return AlbumTemplate;
                } 
                
                if (selectableProduct.Category == Category.Track)
                {
                    return SongTemplate;
                }
            }

            // Also reached for null items.
            return DefaultTemplate;
        }
    }
}
