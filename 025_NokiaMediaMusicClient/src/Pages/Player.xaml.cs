/*
 * Code-behind for the player page, which keeps the pivot panels, the queue list and the
 * application bar menu in step with the view model. OnNavigatedTo attaches pivot, queue,
 * entitlement, taste-profile and active-song handlers, and OnNavigatedFrom detaches the same set,
 * so the two lists must stay paired or handlers pile up over repeated visits. Most of those events
 * end in BuildApplicationBarForSelectedPivotItem, which records the selected panel in the view
 * model's CurrentPivot and then refills the menu from GetAppBarMenuItems. The queue panel is taken
 * out of the pivot while a full-track radio track plays and put back once that no longer holds,
 * with removedPivot holding it in between.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.Media.MusicClient.UIControls;
using Nokia.Media.MusicClient.UIControls.Transitions;
using Nokia.Media.MusicClient.ViewModels;
using Nokia.Media.MusicClient.ViewModels.Player;
using Nokia.Utilities.Phone.Shell;
using Nokia.Utilities.UI;
using Nokia.Utilities.UI.Behaviors;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Navigation;

namespace Nokia.Media.MusicClient.Pages
{
    [CoverageExclude]
    public partial class Player : PlayerCore
    {
        /// <summary>
        /// Whether the application bar menu is open, as last reported by
        /// ApplicationBar_StateChanged; while true, UserEntitlementsChanged does not rebuild the
        /// menu.
        /// </summary>
        private bool _appBarCurrentlyDisplayed;

        /// <summary>
        /// Used to cache the queue pivot if its removed
        /// removed = when full playing radio tracks this may change
        ///           remove it and add if restarting track
        /// </summary>
        private PivotItem removedPivot;

        public Player()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs when a page transition finishes. The queue's data context is set only after a
        /// forward-in animation, and the app bar is rebuilt after forward-in or when there was no
        /// animation; any other animation type leaves both alone.
        /// </summary>
        protected override void AnimationsComplete(AnimationType animationType)
        {
            base.AnimationsComplete(animationType);

            //Wait until animation is complete before set viewmodel
            if (AnimationType.NavigateForwardIn == animationType)
            {
                this.InitView();
            }

            if (AnimationType.NavigateForwardIn == animationType || AnimationType.None == animationType)
            {
                PivotItem selectedPivotItem = (PivotItem)this.PlayerPivot.SelectedItem;

                if (selectedPivotItem != null)
                {
                    this.BuildApplicationBar(selectedPivotItem.Name);
                }
            }
        }

        /// <summary>
        /// Back key rules in priority order: showing lyrics are hidden and the page stays;
        /// otherwise, on first-time use with no dialog open, the app goes home instead of back;
        /// otherwise the base page handles the key.
        /// </summary>
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            if (this.ViewModel.Lyrics.LyricsVisibilityState ==
                Nokia.Media.MusicClient.ViewModels.Lyrics.LyricsVisibility.ShowLyrics)
            {
                // Cancelling stops the back navigation, so this press only closes the lyrics.
                e.Cancel = true;
                this.ViewModel.Lyrics.HideLyrics();
                this.ViewModel.UpdateLyricsDisplayOverlay(false);
            }

            else if (!this.IsDialogOpen && this.ViewModel.IsFirstTimeUse())
            {
                e.Cancel = true;
                this.ViewModel.NavigateToHome();
            }
            else
            {
                base.OnBackKeyPress(e);
            }
        }

        /// <summary>
        /// Stops the download icon fade and hides its image, then detaches every handler that
        /// OnNavigatedTo attached.
        /// </summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            this.DownloadIconFade.Stop();
            this.DownloadImage.Opacity = 0;

            // Unregister event handlers
            this.ViewModel.ActiveSongChanged -= this.ActiveSongChanged;
            this.PlayerPivot.SelectionChanged -= this.OnPlayerPivotSelectionChanged;
            this.ViewModel.PivotReset -= this.FilterOutUnwantedPivotItems;
            this.ViewModel.Queue.CollectionChanged -= this.QueueCollectionChanged;
            this.ViewModel.UserEntitlements.EntitlementsUpdated -= this.UserEntitlementsChanged;
            this.ViewModel.TasteProfileChanged -= this.OnTasteProfileChanged;
            // The page may have no ApplicationBar, so its handler is only detached when one
            // exists.
            if (this.ApplicationBar != null)
            {
                this.ApplicationBar.StateChanged -= this.ApplicationBar_StateChanged;
            }
        }

        /// <summary>
        /// On back or reset navigation the page restores its existing state: it rebinds the queue,
        /// rebuilds the app bar, refreshes queue visibility, reapplies the radio pivot filter and
        /// resumes any pending more-info load. On any other navigation the view model resets the
        /// pivot instead.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // These three are attached before the branch below, so the same events raised by the
            // calls in it are handled.
            this.PlayerPivot.SelectionChanged += this.OnPlayerPivotSelectionChanged;
            this.ViewModel.PivotReset += this.FilterOutUnwantedPivotItems;
            this.ViewModel.TasteProfileChanged += this.OnTasteProfileChanged;

            if (IsResumeing(e))
            {
                this.ResetQueueView();
                this.BuildApplicationBarForSelectedPivotItem();
                this.HandleQueueSelectionChanged();
                this.FilterOutUnwantedPivotItems();
                this.ViewModel.HandleMoreInfoInProgressAsync();
            }
            else
            {
                ViewModel.ResetPlayerPivot();
            }

            // The queue, entitlement and active-song handlers are attached only after the resume
            // work. ActiveSongChanged is then called directly, so the app bar matches the current
            // song even if no change event arrives.
            this.ViewModel.Queue.CollectionChanged += this.QueueCollectionChanged;
            this.ViewModel.UserEntitlements.EntitlementsUpdated += this.UserEntitlementsChanged;
            this.ViewModel.ActiveSongChanged += this.ActiveSongChanged;

            //Force active song changed
            ActiveSongChanged();

            // Uses the page's own NavigationMode; FavButton is refreshed only when the page is
            // returned to by back navigation.
            if (NavigationMode.Back == this.NavigationMode)
            {
                this.FavButton.Refresh();
            }
        }

        /// <summary>
        /// Back and Reset both count as resuming and every other mode does not; for example Back
        /// gives true and New gives false.
        /// </summary>
        private static bool IsResumeing(NavigationEventArgs e)
        {
            bool isResuming = e.NavigationMode == NavigationMode.Back;
            isResuming |= e.NavigationMode == NavigationMode.Reset;
            return isResuming;
        }

        private void ActiveSongChanged()
        {
            this.BuildApplicationBarForSelectedPivotItem();
        }

        /// <summary>
        /// Records whether the menu is open and, once it closes, queues an app bar rebuild on the
        /// UI dispatcher, so the menu items are not replaced while the menu is open.
        /// </summary>
        private void ApplicationBar_StateChanged(object sender, ApplicationBarStateChangedEventArgs e)
        {
            this._appBarCurrentlyDisplayed = e.IsMenuVisible;

            if (!this._appBarCurrentlyDisplayed)
            {
                this.ViewModel.ApplicationDispatcher.UiDispatch(this.BuildApplicationBarForSelectedPivotItem);
            }
        }

        /// <summary>
        /// CurrentPivot is set from the panel name before GetAppBarMenuItems is called. A non-null
        /// list, even an empty one, replaces all menu items and shows the bar; a null list or a
        /// null view model clears the menu and hides the bar. Nothing happens when the page has no
        /// ApplicationBar.
        /// </summary>
        private void BuildApplicationBar(string pivotItemName)
        {
            if (this.ApplicationBar == null)
            {
                return;
            }

            if (this.ViewModel != null)
            {
                SetSelectedPivotItem(pivotItemName);

                IEnumerable<InvokableApplicationBarMenuItem> menuItems = this.ViewModel.GetAppBarMenuItems();

                if (menuItems != null)
                {
                    this.ApplicationBar.MenuItems.Clear();

                    foreach (InvokableApplicationBarMenuItem menuItem in menuItems)
                    {
                        this.ApplicationBar.MenuItems.Add(menuItem);
                    }

                    this.ApplicationBar.IsVisible = true;
                    return;
                }
            }

            if (this.ApplicationBar != null)
            {
                this.ApplicationBar.MenuItems.Clear();
                this.ApplicationBar.IsVisible = false;
            }
        }

        /// <summary>
        /// Rebuilds for the selected panel, then hides the bar while a dialog is open, overriding
        /// the visibility BuildApplicationBar set. With no selected panel nothing changes.
        /// </summary>
        private void BuildApplicationBarForSelectedPivotItem()
        {
            PivotItem selectedPivotItem = (PivotItem)this.PlayerPivot.SelectedItem;

            if (selectedPivotItem != null)
            {
                this.BuildApplicationBar(selectedPivotItem.Name);

                if (this.ApplicationBar != null)
                {
                    this.ApplicationBar.IsVisible = !this.IsDialogOpen;
                }
            }
        }

        /// <summary>
        /// The queue panel is removed and kept in removedPivot when the current track is full-track
        /// radio and the panel is still in the pivot. Once any of those radio conditions fails and
        /// a panel is cached, it is appended at the end of the pivot items and the cache is
        /// cleared. A second call in the same state changes nothing, because the panel is already
        /// gone or the cache is already empty.
        /// </summary>
        private void FilterOutUnwantedPivotItems()
        {
            if (this.ViewModel == null)
            {
                return;
            }

            if (this.ViewModel.CurrentTrackFromRadio &&
                this.ViewModel.PlayerModel != null &&
                this.ViewModel.PlayerModel.RadioType == Service.Media.Types.Radio.MusicSourceType.FullTrackRadio &&
                this.PlayerPivot.Items.Contains(this.QueuePivotItem))
            {
                this.removedPivot = this.QueuePivotItem;
                this.PlayerPivot.Items.Remove(this.QueuePivotItem);
            }
            else if ((!this.ViewModel.CurrentTrackFromRadio ||
                    this.ViewModel.PlayerModel == null || this.ViewModel.PlayerModel.RadioType != Service.Media.Types.Radio.MusicSourceType.FullTrackRadio) &&
                    this.removedPivot != null)
            {
                this.PlayerPivot.Items.Add(this.removedPivot);
                this.removedPivot = null;
            }
        }

        /// <summary>
        /// If the queue panel is selected or the current track comes from radio, this starts
        /// QueueBindingDelay and scrolls to the playing track; otherwise IsQueueInView is cleared
        /// at once. With no selected panel nothing happens.
        /// </summary>
        private void HandleQueueSelectionChanged()
        {
            PivotItem selectedPivotItem = (PivotItem)this.PlayerPivot.SelectedItem;

            if (selectedPivotItem != null)
            {
                if (selectedPivotItem == this.QueuePivotItem || this.ViewModel.CurrentTrackFromRadio)
                {
                    this.QueueBindingDelay.Begin();
                    this.ScrollPlayingTrackIntoView();
                }
                else
                {
                    this.ViewModel.IsQueueInView = false;
                }
            }
        }

        /// <summary>
        /// Binds the queue list only if it has no data context yet, so later forward-in animations
        /// don't rebind it; ResetQueueView rebinds it every time.
        /// </summary>
        private void InitView()
        {
            if (this.QueueList.DataContext == null)
            {
                this.QueueList.DataContext = this.ViewModel;
            }
        }

        /// <summary>
        /// Returns the parsed canPersist query value when it is present and a valid bool, otherwise
        /// true; for example canPersist=false gives false and canPersist=abc gives true.
        /// </summary>
        private bool CanPersist()
        {
            string queryValue;
            bool canPersistSelection;
            if (this.NavigationContext.QueryString.TryGetValue("canPersist", out queryValue) &&
                bool.TryParse(queryValue, out canPersistSelection))
            {
                return canPersistSelection;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the app bar for the new panel, starts that panel's background fade and sets
        /// IsOnAboutPivot, which is true only on the about panel, where LoadMoreInfoCommand also
        /// runs. The case strings must match the PivotItem names, or the default case applies.
        /// </summary>
        private void OnPlayerPivotSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PivotItem selectedPivotItem = (PivotItem)this.PlayerPivot.SelectedItem;

            if (selectedPivotItem != null && this.ViewModel != null)
            {
                string name = selectedPivotItem.Name;
                this.BuildApplicationBar(name);

                //Panel specific code.
                switch (name)
                {
                    case "QueuePivotItem":
                        this.BackgroundFadeBack.Begin();
                        this.ViewModel.IsOnAboutPivot = false;
                        break;
                    case "NowPlayingPivotItem":
                        this.BackgroundFadeUp.Begin();
                        this.ViewModel.IsOnAboutPivot = false;
                        break;
                    case "AboutPivotItem":
                        this.ViewModel.LoadMoreInfoCommand.Execute(null);
                        this.BackgroundFadeBack.Begin();
                        this.ViewModel.IsOnAboutPivot = true;
                        break;
                    default:
                        this.ViewModel.IsOnAboutPivot = false;
                        break;
                }

                // The lyrics overlay is allowed only on the now-playing panel.
                this.ViewModel.UpdateLyricsDisplayOverlay(name == "NowPlayingPivotItem");

                this.HandleQueueSelectionChanged();
            }
        }

        /// <summary>
        /// Sets IsQueueInView from whether the queue panel is still selected at the moment this
        /// runs.
        /// </summary>
        private void OnQueueBindingDelay(object sender, EventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.IsQueueInView = this.PlayerPivot.SelectedItem == this.QueuePivotItem;
            }
        }

        private void OnTasteProfileChanged()
        {
            if (this.PlayerPivot.SelectedItem != null)
            {
                this.BuildApplicationBarForSelectedPivotItem();
            }
        }

        /// <summary>
        /// Any change to the queue, whether an add, a remove or a reset, scrolls the playing track
        /// back into view.
        /// </summary>
        private void QueueCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            this.ScrollPlayingTrackIntoView();
        }

        private void ResetQueueView()
        {
            this.QueueList.DataContext = this.ViewModel;
        }

        /// <summary>
        /// Scrolls to the first queue entry whose IsPlaying is set; nothing happens if the queue is
        /// null or no entry is playing.
        /// </summary>
        private void ScrollPlayingTrackIntoView()
        {
            if (this.ViewModel.Queue != null)
            {
                var playingTrack = this.ViewModel.Queue.FirstOrDefault(x => x.IsPlaying);

                if (playingTrack != null)
                {
                    this.QueueList.ScrollIntoView(playingTrack);
                }
            }
        }

        /// <summary>
        /// Only the about and queue panel names map to their own values; every other name,
        /// including the now-playing panel, maps to NowPlayingPivotItem.
        /// </summary>
        private void SetSelectedPivotItem(string selectedPivotName)
        {
            if (this.ViewModel != null)
            {
                switch (selectedPivotName)
                {
                    case "AboutPivotItem":
                        this.ViewModel.CurrentPivot = PlayerPivotItem.AboutPivotItem;
                        break;
                    case "QueuePivotItem":
                        this.ViewModel.CurrentPivot = PlayerPivotItem.QueuePivotItem;
                        break;
                    default:
                        this.ViewModel.CurrentPivot = PlayerPivotItem.NowPlayingPivotItem;
                        break;
                }
            }
        }

        /// <summary>
        /// Releasing either skip button ends tracking with the same EndTrackingCommand.
        /// </summary>
        private void SkipBackButtonOnManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.EndTrackingCommand.Execute(null);
            }
        }

        /// <summary>
        /// Holding skip back starts tracking with false, while skip forward passes true.
        /// </summary>
        private void SkipBackButtonOnManipulationStarted(object sender, ManipulationStartedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.StartTrackingCommand.Execute(false);
            }
        }

        private void SkipForwardOnManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.EndTrackingCommand.Execute(null);
            }
        }

        private void SkipForwardOnManipulationStarted(object sender, ManipulationStartedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.StartTrackingCommand.Execute(true);
            }
        }

        /// <summary>
        /// The rebuild runs through the UI dispatcher and is skipped while the app bar menu is
        /// open, as recorded in _appBarCurrentlyDisplayed.
        /// </summary>
        private void UserEntitlementsChanged()
        {
            this.ViewModel.ApplicationDispatcher.UiDispatch(
                () =>
                {
                    if (!this._appBarCurrentlyDisplayed)
                    {
                        this.BuildApplicationBarForSelectedPivotItem();
                    }
                });
        }

        /// <summary>
        /// Stop comes before Begin so the fade restarts from the start each time the artwork opens,
        /// even if it is already running.
        /// </summary>
        private void OnArtworkImageOpened(object sender, RoutedEventArgs e)
        {
            this.DownloadIconFade.Stop();
            this.DownloadIconFade.Begin();
        }
    }
}
