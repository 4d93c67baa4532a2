/*
 * Code-behind for a control where the user picks favourite artists through a search box. It binds
 * to a view model obtained from a kernel lookup and forwards search box events to it. It also
 * reacts to the view model's events by clearing the app's search history or by enabling and
 * disabling the search box. Subscriptions are made in AttachEventHandlers and released in
 * RemoveEventHandlers, which the MusicUserControl base is expected to call.
 */
using System;
using Nokia.Entertainment.Music.Client.ViewModels.Favourites;
using Windows.ApplicationModel.Search.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Nokia.Entertainment.Music.Client.Commands;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    using DependencyInjection;
    using Models.Analytics;
    using Windows.UI.Xaml.Input;
    using Windows.UI.Xaml.Media.Animation;

    /// <summary>
    /// User control for allowing user to add favourites before logging in to a 3rd party service
    /// </summary>
    internal sealed partial class AddFavouritesForPlayMeControl : MusicUserControl
    {
        public AddFavouritesForPlayMeControl()
        {
            InitializeComponent();

            // XAML bindings in this control resolve against the view model.
            DataContext = AddFavouritesForPlayMeViewModel;
        }

        private AddFavouritesForPlayMeViewModel AddFavouritesForPlayMeViewModel
        {
            // The view model is fetched through Kernel_AddFavouritesForPlayMeViewModel on each
            // access rather than kept in a field.
            get { return Kernel_AddFavouritesForPlayMeViewModel.Get(); }
        }

        /// <summary>
        /// The handler is async void because it is an event handler; awaiting lets the view model
        /// fill the suggestion request asynchronously.
        /// </summary>
        private async void SearchBoxSuggestionsRequested(SearchBox sender, SearchBoxSuggestionsRequestedEventArgs e)
        {
            await AddFavouritesForPlayMeViewModel.GetSearchSuggestions(e.Request, e.QueryText);
        }

        private void SearchBoxQuerySubmitted(SearchBox sender, SearchBoxQuerySubmittedEventArgs args)
        {
            AddFavouritesForPlayMeViewModel.SearchQuerySubmitted(args.QueryText);
        }

        private void SearchBoxResultSuggestionChosen(SearchBox sender, SearchBoxResultSuggestionChosenEventArgs args)
        {
            // The chosen suggestion's Tag is passed on as the artist, then search history is
            // cleared so the pick does not linger as a suggestion.
            AddFavouritesForPlayMeViewModel.ArtistSearchResultChosen(args.Tag);

            OnClearCalled();
        }

        private void SearchBoxLostFocus(object sender, RoutedEventArgs e)
        {

        }

        protected override void AttachEventHandlers()
        {
            AddFavouritesForPlayMeViewModel.ClearCalled += OnClearCalled;
            AddFavouritesForPlayMeViewModel.DisableSearchBox += OnDisableSearchBoxCalled;
            AddFavouritesForPlayMeViewModel.EnableSearchBox += OnEnableSearchBoxCalled;
        }

        private void OnClearCalled()
        {
            // Clears the search history that Windows keeps for this app, so earlier queries stop
            // showing up as suggestions.
            var searchSuggestionManager = new SearchSuggestionManager();
            searchSuggestionManager.ClearHistory();
        }

        private void OnEnableSearchBoxCalled()
        {
            AddFavouritesSearchBox.IsEnabled = true;
        }
        
        private void OnDisableSearchBoxCalled()
        {
            AddFavouritesSearchBox.IsEnabled = false;
        }

        protected override void RemoveEventHandlers()
        {
            AddFavouritesForPlayMeViewModel.ClearCalled -= OnClearCalled;
        }

        protected override void LoadedControl()
        {
            OnClearCalled();
        }

        private void OnArtistClick(object sender, ItemClickEventArgs e)
        {
            // Clicks on items that are not PlayMePlaceholderButton are ignored; the clicked item
            // itself is passed as the command parameter.
            if (e.ClickedItem is AddFavouritesForPlayMeViewModel.PlayMePlaceholderButton)
            {
                AddFavouritesForPlayMeViewModel.PlayMePressedCommand.Execute(e.ClickedItem);
            }
        }
    }
}
