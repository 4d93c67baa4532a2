using System;
using System.Windows.Controls;

namespace Nokia.Media.MusicClient.Pages.NotificationInbox
{
    /// <summary>
    /// Finds an artist by name: suggestions while typing, results on the keyboard's Enter; a chosen artist goes back
    /// to the page that asked (ArtistSelectorResultModel).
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
            ViewModel.GetSearchSuggestionsCommand.Execute(SearchBox.Text);
        }

        private void SearchBoxInvoked(object sender, EventArgs e)
        {
            ViewModel.GetSearchResultsCommand.Execute(SearchBox.Text);
            Focus();
        }

        private void SuggestionTapped(object sender, System.Windows.RoutedEventArgs e)
        {
            var suggestion = ((Button)sender).Content as string;
            SearchBox.Text = suggestion;
            ViewModel.GetSearchResultsCommand.Execute(suggestion);
        }
    }
}
