/*
 * Defines the main panorama page: MainPageCore binds it to the locator's MainViewModel, and
 * MainPage wires up the search box, application bar and app tile rendering. Each navigation to the
 * page empties the back stack, recomputes app bar visibility and subscribes to the view model's
 * suggestion-completed event, and leaving the page unsubscribes it. Typing in the search box asks
 * the view model for suggestions, which come back through that event and are pushed into the box.
 * After the forward-in animation a storyboard delay runs before the tile render command executes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Info;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Media;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.UIControls.Transitions;
using Nokia.Music;
using Nokia.Music.Types;
using Nokia.OPE.OpeLib;
using Nokia.Service.Analytics;
using Nokia.Utilities.UI;
using Nokia.Payments;
using Nokia.Payments.Deprecated;
using System.Windows.Navigation;
using Nokia.Media.MusicClient.Pages;
using Nokia.Music.Private;
using Nokia.Utilities.UI.Behaviors;
namespace Nokia.Media.MusicClient.Pages
{
    using Windows.System.Threading;
    using System.Diagnostics.CodeAnalysis;
    using Nokia.Media.MusicClient.Models.Search;
    using Nokia.Media.MusicClient.ViewModels;
    using Nokia.Utilities.UI.Behaviors;
    using Nokia.Media.MusicClient.UIControls;
    [CoverageExcludeAttribute]
    public class MainPageCore : MusicPageBase<MainViewModel>
    {
        protected override MainViewModel GetViewModel()
        {
            return ViewModelLocator.MainViewModel;
        }
    }

    [CoverageExcludeAttribute]
    public partial class MainPage : MainPageCore
    {
        public MainPage()
        {
            InitializeComponent();
            // Switching panorama items can show or hide the app bar, so visibility is recomputed
            // on every selection change.
            HomePanorama.SelectionChanged += PanoramaSelectionChanged;
        }

        protected override void AnimationsComplete(AnimationType animationType)
        {
            base.AnimationsComplete(animationType);
            if (animationType == AnimationType.NavigateForwardIn)
            {
                UpdateApplicationBarVisibility();

                // The storyboard's Completed event, handled in TileRenderDelay_Completed, is what
                // actually starts the tile render.
                this.TileRenderDelay.Begin();
            }
        }

        protected override AnimatorHelperBase GetAnimation(AnimationType animationType, Uri uriToOrFrom)
        {
            switch (animationType)
            {
                case AnimationType.NavigateBackwardIn:
                    return new TurnstileAnimator(TurnstileAnimator.TurnstyleType.BackwardIn) { RootElement = this };
                case AnimationType.NavigateForwardOut:
                    return new TurnstileAnimator(TurnstileAnimator.TurnstyleType.ForwardOut) { RootElement = this };
                default:
                    // Other transitions get no custom animation from this page.
                    return null;
            }
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            base.OnBackKeyPress(e);
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Pairs with the subscription in OnNavigatedTo; without it, each return to the page
            // would add another handler and suggestions would be applied repeatedly.
            ViewModel.SearchSuggestions.SearchCompleted -= SearchSuggestionsOnSearchCompleted;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            
            // Removing back entries so app would close when user presses
            // back key in the main page.
            this.RemoveBackEntries();

            UpdateApplicationBarVisibility();

            ViewModel.SearchSuggestions.SearchCompleted += SearchSuggestionsOnSearchCompleted;
        }

        private void PanoramaSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateApplicationBarVisibility();
        }

        private void RemoveBackEntries()
        {
            // RemoveBackEntry returns null once the journal is empty, so the loop removes every
            // entry and then stops.
            while (this.NavigationService.RemoveBackEntry() != null)
            {
                // Nothing to do here, because loop will do the work,
                // while till condition is met.
            }
        }

        private void SearchBoxInvoked(object sender, EventArgs e)
        {
            var searchbox = sender as AutoCompleteBox;
            if (searchbox != null)
            {
                ViewModel.SearchCommand.Execute(searchbox.Text);
            }
        }

        /// <summary>
        /// Autocomplete needs to populate
        /// </summary>
        /// <param name="sender">Autocomplete object that asks populating</param>
        /// <param name="e">Populating event, which can be canceled or not</param>
        private void SearchBoxPopulating(object sender, PopulatingEventArgs e)
        {
            if (this.SearchBox.Text == this.ViewModel.DetermineDefaultSearchText())
            {
                // Do not search/suggest if default text.
                return;
            }
            // Cancelling tells the AutoCompleteBox to wait for results instead of filtering
            // itself; SearchSuggestionsOnSearchCompleted later supplies them and calls
            // PopulateComplete.
            e.Cancel = true;
            this.ViewModel.GetSuggestionsCommand.Execute(this.SearchBox.Text);
        }

        /// <summary>
        /// Auto invokes when suggestion drop down was closed and the item was selected by user.
        /// </summary>
        private void SearchBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var searchbox = sender as AutoCompleteBox;
            if (searchbox != null && e.AddedItems.Count > 0)
            {
                // Closes the dropdown only when an item was actually added to the selection, not
                // when it was cleared.
                searchbox.IsDropDownOpen = false;
            }
        }

        private void SearchBox_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var searchbox = sender as AutoCompleteBox;
            
            // The default text is a placeholder, so it is cleared on focus so the user starts with
            // an empty box.
            if (searchbox != null && searchbox.Text == this.ViewModel.DetermineDefaultSearchText())
            {
                this.ViewModel.SearchText = string.Empty;
                this.SearchBox.ClearSearchQuery();
            }
        }

        private void SearchBox_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var searchbox = sender as AutoCompleteBox;

            if (searchbox != null && string.IsNullOrWhiteSpace(searchbox.Text))
            {
                // Puts the placeholder back when the user leaves the box empty or only whitespace,
                // which SearchBoxPopulating then skips.
                searchbox.Text = this.ViewModel.DetermineDefaultSearchText();
            }
        }

        private void SearchSuggestionsOnSearchCompleted(object sender, SearchSuggestionsEventArgs eventArgs)
        {
            SearchBox.ItemsSource = eventArgs.Suggestions;
            // Ends the asynchronous population that SearchBoxPopulating left pending by cancelling
            // the event.
            SearchBox.PopulateComplete();
        }

        private void TileRenderDelay_Completed(object sender, EventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.RenderAppTileCommand.Execute(null);
            }
        }

        /// <summary>
        /// Helper method to update ApplicationBarBehavior visibility.
        /// </summary>
        private void UpdateApplicationBarVisibility()
        {
            // While the taste profile is being checked the bar is left as it is; otherwise it
            // shows only on the menu item, e.g. hidden when any other panorama item is selected.
            if (this.ViewModel != null && !this.ViewModel.CheckingTasteProfile)
            {
                var selectedItem = (PanoramaItem)HomePanorama.SelectedItem;
                HomeApplicationBar.IsVisible = selectedItem != null && selectedItem == MenuPanoItem;
            }
        }
    }
}
