using Nokia.Entertainment.Music.Client.Strings;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    /// <summary>
    /// The note shown under the favourite button once the artist was added to the favourites.
    /// </summary>
    internal sealed class FavouriteArtistAdded : Flyout
    {
        public FavouriteArtistAdded()
        {
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = Translation.ArtistPageArtistFavouriteAddedFlyoutHeading });
            panel.Children.Add(new TextBlock { Text = Translation.ArtistPageArtistFavouriteAddedFlyoutBody, TextWrapping = Windows.UI.Xaml.TextWrapping.Wrap });
            Content = panel;
        }
    }
}
