using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.Views.Radio
{
    /// <summary>
    /// Part of <see cref="RadioCreateView"/> written for its plainest .xaml: a click on an artist
    /// suggestion adds that artist to the mix, as the view model's AddArtistCommand does for a
    /// suggestion picked on Windows.
    /// </summary>
    internal sealed partial class RadioCreateView
    {
        private void OnArtistSuggestionClick(object sender, ItemClickEventArgs e)
        {
            var name = e.ClickedItem as string;
            if (_viewModel != null && !string.IsNullOrEmpty(name))
            {
                _viewModel.AddArtistCommand.Execute(name);
            }
        }
    }
}
