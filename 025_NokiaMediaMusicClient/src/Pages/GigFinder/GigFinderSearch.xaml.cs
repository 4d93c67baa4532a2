/*
 * Runs the gig search page. On navigation it subscribes to the view model and takes the Search
 * query value or, when resuming without one, the view model's previous SearchText. It initialises
 * the view model only with non-empty text. Pressing enter moves focus away and starts
 * TextSearchCommand without waiting. When the view model reports LoadingInitiated as true, the
 * results view is shown and scrolled to the top, and leaving by back navigation clears the search.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Nokia.Media.MusicClient.UIControls.Transitions;
using Microsoft.Phone.Tasks;
using Nokia.Media.MusicClient.UIControls;

namespace Nokia.Media.MusicClient.Pages.GigFinder
{
    public partial class GigFinderSearch : GigFinderSearchCore
    {
        private bool isFastResuming;

        public GigFinderSearch()
        {
            InitializeComponent();
        }

        protected override void DoNavigateFromViewModel()
        {
            ViewModel.PropertyChanged -= ViewModelPropertyChanged;

            base.DoNavigateFromViewModel();
        }

        protected override void DoNavigateToViewModel()
        {
            ViewModel.PropertyChanged += ViewModelPropertyChanged;
            string searchString;
            NavigationContext.QueryString.TryGetValue("Search", out searchString);
            // Example: a resume with no Search value reuses SearchText; if that is also empty,
            // Initialise is not called.
            if (string.IsNullOrEmpty(searchString) && isFastResuming)
            {
                searchString = ViewModel.SearchText;
            }

            if (!string.IsNullOrEmpty(searchString))
            {
                ViewModel.Initialise(searchString);
            }

            base.DoNavigateToViewModel();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Clearing on back means the next visit starts with an empty search.
            if (e.NavigationMode == NavigationMode.Back)
            {
                ViewModel.ClearSearch();
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            isFastResuming = !e.IsNavigationInitiator;
            base.OnNavigatedTo(e);
        }

        private void SearchBoxLoaded(object sender, RoutedEventArgs e)
        {
            // Focus, and so the keyboard, is forced only on a non-back visit with no existing
            // search text.
            if (NavigationMode != NavigationMode.Back && string.IsNullOrEmpty(ViewModel.SearchText))
            {
                var searchBox = (TextBox)sender;

                //Focusing the search box to show the virtual keyboard
                searchBox.Focus();
            }
        }

        /// <summary>
        /// Handles the search box enter key invocation
        /// </summary>
        private void SearchInvoked(object sender, System.EventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                //Take focus off the search box while retrieving
                FocusHolder.Focus();

                //Run the search asynchronously
                ViewModel.TextSearchCommand.ExecuteAsync( textBox.Text );
            }
        }

        private void ShowSearchResults()
        {
            InitSearchAnim.Begin();
            SearchPivot.SelectedIndex = 0;
            // With no items the scroll step is skipped; if no ScrollViewer is found, nothing
            // scrolls.
            if (SearchResultsList.Items.Count > 0)
            {
                var scroller = SearchResultsList.GetVisualChildren().OfType<ScrollViewer>().FirstOrDefault();
                if (scroller != null)
                {
                    scroller.ScrollToVerticalOffset(0);
                }
            }

            // An empty SearchText leaves the box's current text unchanged.
            if (!string.IsNullOrEmpty(ViewModel.SearchText))
            {
                SearchBox.Text = ViewModel.SearchText;
            }
        }

        private void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Both the property name and a true value are required, so LoadingInitiated turning
            // false does nothing.
            if(e.PropertyName == "LoadingInitiated" && ViewModel.LoadingInitiated)
            {
                ShowSearchResults();
            }
        }
    }
}
