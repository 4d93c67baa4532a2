/*
 * Puts a recent-mix placeholder case in front of the station artwork rules inherited from
 * DefaultStationArtworkTemplateSelector.
 */
using Nokia.Entertainment.Music.Client.ViewModels.Favourites;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Entertainment.Music.Client.Views.Radio;
using Nokia.Music.Features.Playlists;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.DataTemplateSelectors
{
    internal sealed class RecentMixTemplateSelector : DefaultStationArtworkTemplateSelector
    {
        public DataTemplate RecentMixPlayMeTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // The placeholder check must come first; otherwise the base rules would pick artist or
            // curated artwork for it.
            if (item is RadioRecentMixesViewModel.ObservableRadioStationPlaceholder)
            {
                return RecentMixPlayMeTemplate;
            }

            return base.SelectTemplateCore(item, container);
        }
    }
}
