/*
 * Connects an auto-complete search box and a music, mixes and gigs pivot to the store search view
 * model. On arrival it subscribes to property changes, gig collection changes and suggestion
 * results, and all three are removed again on leaving. It drops the gigs pivot item when gigs are
 * disabled, then starts or restores a search from the searchText query, the latest search, or
 * BingSearchQueryParameters. Typing requests suggestions asynchronously and fills the drop-down
 * when they arrive. Result changes scroll lists to the top and can switch to the gigs pivot when
 * only gigs come back.
 */
#region Using Directives

using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Nokia.Media.MusicClient.Models.Search;
using Nokia.Media.MusicClient.ViewModels.Store;
using Nokia.Media.MusicClient.UIControls;

#endregion

namespace Nokia.Media.MusicClient.Pages.Store
{
    public partial class SearchResults
    {
        /// <summary>
        /// Index of the gigs item in SearchPivot; used both to remove that item and to select it.
        /// </summary>
        private const int GigsPivotIndex = 2;
        private const string SearchKey = "searchText";

        /// <summary>
        /// Set when a search is started from the searchText query; SwitchToPivot clears it after
        /// switching once, so the automatic jump to gigs happens at most once per such search.
        /// </summary>
        private bool _isSearchingFromPano;

        public SearchResults()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Detaches exactly the three handlers attached in OnNavigatedTo, so returning to the
            // page does not double them.
            ViewModel.SearchSuggestions.SearchCompleted -= SearchSuggestionsOnSearchCompleted;
            ViewModel.Gigs.CollectionChanged -= GigsOnCollectionChanged;
            ViewModel.PropertyChanged -= ViewModelPropertyChanged;

            if (e.NavigationMode == NavigationMode.Back)
            {
                // Only back navigation clears the view model; leaving forward keeps results for
                // when the page is returned to.
                ViewModel.Clear();
            }

            base.OnNavigatedFrom(e);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            ViewModel.PropertyChanged += ViewModelPropertyChanged;
            ViewModel.Gigs.CollectionChanged += GigsOnCollectionChanged;
            ViewModel.SearchSuggestions.SearchCompleted += SearchSuggestionsOnSearchCompleted;

            // With three pivot items, the gigs item is removed; on later arrivals Count is 2,
            // which fails the greater-than-2 check, so no other item is removed.
            if (!ViewModel.GigEnabledModel.GigsEnabled && SearchPivot.Items.Count > GigsPivotIndex)
            {
                SearchPivot.Items.RemoveAt(GigsPivotIndex);
            }
                    
            // A new navigation carrying searchText runs that search; otherwise a stored latest
            // search only restores the box text; otherwise a searchText query is submitted again.
            if (NavigationContext.QueryString.ContainsKey(SearchKey) && e.NavigationMode == NavigationMode.New)
            {
                string searchText = Convert.ToString(NavigationContext.QueryString[SearchKey]);
                // Null or empty text skips both the box update and the search.
                if (!String.IsNullOrEmpty(searchText))
                {
                    SearchBox.Text = searchText;

                    if (e.NavigationMode != NavigationMode.Back 
                        || ViewModel.MusicResults == null ||
                        ViewModel.MusicResults.Count == 0)
                    {
                        // Set before Execute, so result notifications raised while the command
                        // runs already see the flag.
                        _isSearchingFromPano = true;

                        ViewModel.SearchSubmitCommand.Execute(searchText);
                        
                    }
                }
            }
            else if (ViewModel != null && !String.IsNullOrWhiteSpace(ViewModel.LatestSearch))
            {
                // Restores the text only; no new search is submitted.
                SearchBox.Text = ViewModel.LatestSearch;
            }
            else if (NavigationContext.QueryString.ContainsKey(SearchKey))
            {
                var searchTerm = Convert.ToString(NavigationContext.QueryString[SearchKey]);
                // Reached when the query has searchText but the navigation is not New and no
                // latest search is stored; the term is submitted without the empty check of the
                // first branch.
                ViewModel.SearchSubmitCommand.Execute(searchTerm);
            }

            // Runs regardless of the branches above, so a parsed search term overwrites the box
            // text and also issues a TextSearchCommand.
            var parameters = new BingSearchQueryParameters();

            parameters.Parse(NavigationContext.QueryString);
            if (parameters.HasSearchTerm)
            {
                SearchBox.Text = parameters.SearchTerm;

                ViewModel.TextSearchCommand.Execute(parameters.SearchTerm);
            }
        }

        private void GigsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Does nothing when gigs are disabled or the collection is empty, for example after it
            // is cleared.
            if (ViewModel != null && ViewModel.GigEnabledModel.GigsEnabled && ViewModel.Gigs.Count > 0)
            {
                ScrollToTop(GigFinderLayoutRoot);
                SwitchToPivot();
            }
        }

        private void ScrollToTop(ListBox listBox)
        {
            // Brings the list's layout up to date with the new items before scrolling.
            listBox.UpdateLayout();
            // Items[0] needs at least one item; both callers check the list is not empty.
            listBox.ScrollIntoView(listBox.Items[0]);
        }

        // triggered when enter is pressed after typing text
        private void SearchBoxInvoked(object sender, EventArgs e)
        {
            var autoCompleteBox = sender as AutoCompleteBox;
            if (autoCompleteBox != null)
            {
                // Need to hack focus to another element (invisible) to cause the binding update
                FocusHolder.Focus();
                // Submits the box's own Text rather than a bound value.
                ViewModel.SearchSubmitCommand.Execute(autoCompleteBox.Text);
            }
        }

        // called whenever text changes because of user typing in the text box
        // populating is triggered when there are no selection changes (i.e. the user is typing characters)
        private void SearchBoxPopulating(object sender, PopulatingEventArgs e)
        {
            e.Cancel = true; // async population
            // The results come back through SearchSuggestions.SearchCompleted, whose handler
            // completes the population cancelled above.
            ViewModel.GetSuggestionsCommand.Execute(SearchBox.Text);
        }

        // called whenever the selected item in the autocomplete drop down changes
        // this will happen when the drop down is opened (when the user types)
        private void SearchBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var autoCompleteBox = sender as AutoCompleteBox;
            if (autoCompleteBox != null && e.AddedItems.Count > 0)
            {
                // Any non-empty selection closes the drop-down, so picking a suggestion dismisses
                // the list.
                autoCompleteBox.IsDropDownOpen = false;
            }
        }

        private void SearchSuggestionsOnSearchCompleted(object sender, SearchSuggestionsEventArgs eventArgs)
        {
            // PopulateComplete ends the population cancelled in SearchBoxPopulating, so the box
            // can show the new suggestions.
            SearchBox.ItemsSource = eventArgs.Suggestions;
            SearchBox.PopulateComplete();
        }

        private void SwitchToPivot()
        {
            //If nothing else is updating on screen but gigs is then the onus is on us to swich the pivot accordingly
            if(ViewModel.GigEnabledModel.GigsEnabled==true &&
                _isSearchingFromPano &&
                ViewModel.MusicResults != null &&
                ViewModel.StoreSearchInProgress==false &&
                ViewModel.MusicResults.Count == 0 &&
                ViewModel.Gigs.Count > 0)
            {
                // Example: a search started from the query returns 0 music results with the store
                // search finished, and 3 gigs arrive; the pivot moves to index 2 and the flag is
                // cleared. Null MusicResults blocks the switch.
                SearchPivot.SelectedIndex = GigsPivotIndex;
                _isSearchingFromPano = false;
            }
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Both result properties re-check the gigs switch; the scroll to the top of the music
            // results is skipped while more results are being paged in, so loading a further page
            // does not jump the list.
            if (e.PropertyName == "MusicResults" || e.PropertyName == "CuratedMixResults")
            {
                SwitchToPivot();
                if (ViewModel.IsMusicResultsPaging == false && MusicResultsListBox.Items.Count > 0)
                {
                    ScrollToTop(MusicResultsListBox);
                }
            }

            // This property change is used only as a signal to scroll the mix results to the top,
            // and only when that list has items.
            if (e.PropertyName == "ScrollToTopOfMixResults" && MixResultsListBox.Items.Count > 0)
            {
                ScrollToTop(MixResultsListBox); 
            }
        }
    }
}
