using Nokia.Entertainment.Music.Client.DependencyInjection;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    /// <summary>
    /// The note shown under the favourite button once the artist was removed from the favourites.
    /// </summary>
    internal sealed class FavouriteArtistRemoved : Flyout
    {
        public FavouriteArtistRemoved()
        {
            // The texts name the artist: the favourite button's view model formats them.
            var panel = new StackPanel { DataContext = Kernel_FavouriteControlViewModel.Get() };
            panel.Children.Add(Bound("ArtistRemovedHeading"));
            panel.Children.Add(Bound("ArtistRemovedBodyText"));
            Content = panel;
        }

        private static TextBlock Bound(string path)
        {
            var text = new TextBlock { TextWrapping = Windows.UI.Xaml.TextWrapping.Wrap };
            text.SetBinding(TextBlock.TextProperty, new Binding { Path = new PropertyPath(path) });
            return text;
        }
    }
}
