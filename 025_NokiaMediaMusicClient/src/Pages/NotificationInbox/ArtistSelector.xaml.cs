using System;
using System.Windows;
using System.Windows.Controls;

namespace Nokia.Media.MusicClient.Pages.NotificationInbox
{
    /// <summary>
    /// Finds an artist by name: suggestions while typing, results on the keyboard's Enter or a tapped suggestion (the
    /// suggestions then give way to the results); a chosen artist goes back to the page that asked
    /// (ArtistSelectorResultModel).
    /// </summary>
    [CoverageExclude]
    public partial class ArtistSelector
    {
        public ArtistSelector()
        {
            InitializeComponent();
        }

        private void SearchBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            SuggestionsList.Visibility = Visibility.Visible;
            ViewModel.GetSearchSuggestionsCommand.Execute(SearchBox.Text);
        }

        private void SearchBoxInvoked(object sender, EventArgs e)
        {
            SuggestionsList.Visibility = Visibility.Collapsed;
            ViewModel.GetSearchResultsCommand.Execute(SearchBox.Text);
            Focus();
        }

        private void SuggestionTapped(object sender, System.Windows.RoutedEventArgs e)
        {
            var suggestion = ((Button)sender).Content as string;
            SearchBox.Text = suggestion;
            SuggestionsList.Visibility = Visibility.Collapsed;
            ViewModel.GetSearchResultsCommand.Execute(suggestion);
        }
    }
}
