using Nokia.Entertainment.Music.Client.Strings;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    /// <summary>
    /// The note shown under the favourite button once the artist was removed from the favourites.
    /// </summary>
    internal sealed class FavouriteArtistRemoved : Flyout
    {
        public FavouriteArtistRemoved()
        {
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = Translation.ArtistPageArtistFavouriteRemovedFlyoutMessage });
            panel.Children.Add(new TextBlock { Text = Translation.ArtistPageArtistFavouriteRemovedFlyoutBody, TextWrapping = Windows.UI.Xaml.TextWrapping.Wrap });
            Content = panel;
        }
    }
}
