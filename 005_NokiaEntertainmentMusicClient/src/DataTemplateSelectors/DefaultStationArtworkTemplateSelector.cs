/*
 * Chooses station artwork: artist stations get ArtistTemplate and every other station kind gets
 * CuratedTemplate; RecentMixTemplateSelector builds on these rules.
 */
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Music.Features.Playlists;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.DataTemplateSelectors
{
    internal class DefaultStationArtworkTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ArtistTemplate { get; set; }

        public DataTemplate CuratedTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            var station = item as ObservableRadioStation;

            // Null or non-station items fall back to the curated template and never get null.
            if (station == null)
            {
                return CuratedTemplate;
            }

            return station.StationType == RadioStationKind.ArtistStation ? ArtistTemplate : CuratedTemplate;
        }
    }
}
