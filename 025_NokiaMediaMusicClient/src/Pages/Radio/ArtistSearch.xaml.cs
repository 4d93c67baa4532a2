/*
 * Code-behind for the artist search page, which passes the search box text to the view model's
 * suggestion command on every change. When the view model is attached, the page records whether
 * the query string has a firstSearch key, ignoring its value, and focuses the search box.
 */
using Microsoft.Phone.Controls;
using Nokia.Media.MusicClient.UIControls;
using System;
using System.Windows;
using System.Windows.Controls;


namespace Nokia.Media.MusicClient.Pages.Radio
{
    [CoverageExclude]
    public partial class ArtistSearch : ArtistSearchCore
    {
        public ArtistSearch()
        {
            this.InitializeComponent();
        }

        protected override void DoNavigateToViewModel()
        {
            base.DoNavigateToViewModel();

            this.ViewModel.FirstSearch = this.NavigationContext.QueryString.ContainsKey("firstSearch");

            this.SearchBox.Focus();
        }

        private void SearchBoxInvoked(object sender, EventArgs e)
        {
            ////Clicking on search from keyboard -  we want to close the keyboard
            this.Focus();
        }

        /// <summary>
        /// Focuses the box as soon as it has loaded, in addition to the focus given in
        /// DoNavigateToViewModel.
        /// </summary>
        private void SearchBoxLoaded(object sender, RoutedEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            tbox.Focus();
        }

        private void SearchBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tbox = sender as TextBox;

            if (tbox == null)
            {
                return;
            }

            // Empty text clears the current suggestions first, then still runs the command with an
            // empty string.
            if (tbox.Text == string.Empty)
            {
                this.ViewModel.Suggestions.Clear();
                this.ViewModel.GetSuggestionsCommand.Execute(string.Empty);
            }
            else
            {
                this.ViewModel.GetSuggestionsCommand.Execute(tbox.Text);
            }
        }
    }
}
