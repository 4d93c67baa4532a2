/*
 * Drives the home screen list, whose items are the home model's own collection. Each resume
 * subscribes to offline download events and ensures the account's anon state. It then initialises
 * or refreshes the model, starts the artists of a leading favourites item, and syncs every item's
 * download tag with the offline mixes model. Pause undoes the subscriptions and pauses those
 * artists. Download tags change three ways: a full pass on resume, per-event updates, and an
 * optimistic change when the user taps to offline a mix. Taps play the item and record navigation
 * analytics. The secondary action opens genre selection or offlines the mix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.Download;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Home;
using GarvaTo.Features.Mixes;
using GarvaTo.Features.Offline;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Navigation;
using Nokia.Music.Private.Types.Home;
using GarvaTo.ViewModels.FTU;

namespace GarvaTo.ViewModels.Home
{
    public class HomescreenViewModel : BaseViewModel
    {
        private readonly IHomescreenModel _homescreen;
        private readonly IInitiatePlayback _playback;
        private readonly IAccount _account;
        private readonly IOfflineMixesModel _offlineMixesModel;
        private readonly ISubscriptionManager _subscriptionManager;

        public IMvxCommand PrimaryItemCommand { get; set; }

        public IMvxCommand SecondaryItemCommand { get; set; }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.Home; }
        }

        protected override bool SupportsMiniPlayer
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the model's collection itself, so additions and removals made by InitialiseAsync
        /// or RefreshAsync show up here without reassignment.
        /// </summary>
        public Features.Utilities.Collections.OptimisedObservableCollection<MixWrapper<HomeItem>> Items
        {
            get { return _homescreen.Items; }
        }

        public HomescreenViewModel(IHomescreenModel homescreen,
                                   IInitiatePlayback playback,
                                   IAccount account,
                                   IOfflineMixesModel offlineMixesModel,
                                   ISubscriptionManager subscriptionManager)
        {
            _homescreen = homescreen;
            _playback = playback;
            _account = account;
            _offlineMixesModel = offlineMixesModel;
            _subscriptionManager = subscriptionManager;

            PrimaryItemCommand = new MvxCommand<MixWrapper<HomeItem>>(OnPrimaryItemCommand);
            SecondaryItemCommand = new MvxCommand<MixWrapper<HomeItem>>(OnSecondaryItemCommand);
        }

        /// <summary>
        /// The base resume runs first; the rest is handed to ResumeCoreAsync through
        /// Dispatcher.ToBackground rather than being awaited here.
        /// </summary>
        public async override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await base.ResumeHookAsync(suppressNavigation).ConfigureAwait(false);
            Dispatcher.ToBackground(ResumeCoreAsync);
        }

        private async Task ResumeCoreAsync()
        {
            // Handlers are added on every resume and removed in PauseHook, so resume and pause
            // must alternate; two resumes without a pause would attach each handler twice and
            // double every update.
            _offlineMixesModel.StatusCalculated += OnDownloadStatusCalculated;
            _offlineMixesModel.ProgressCalculated += OnDownloadProgressCalculated;

            // When this returns false, the model is neither initialised nor refreshed, but any
            // items already present still get their artists started and their download tags synced
            // below.
            bool result = await _account.EnsureAnonStateAsync();
            if (result)
            {
                // The loading flag is set only when there is nothing to show: 0 items gives true,
                // while a refresh over 12 existing items leaves it false so the list stays
                // visible.
                IsLoading = _homescreen.Items.Count == 0;
                // The first resume initialises the model and is the only path that checks for an
                // expired free trial; later resumes only refresh.
                if (!_homescreen.IsInitialised)
                {
                    await _homescreen.InitialiseAsync().ConfigureAwait(false);
                    _subscriptionManager.NotifyIfFreeTrialHasExpired();
                }
                else
                {
                    await _homescreen.RefreshAsync().ConfigureAwait(false);
                }
                IsLoading = false;
            }

            if (Items.AnySafe())
            {
                // Only the first item is inspected; favourites items lower in the list are never
                // started or paused.
                var item = Items.First().Item as HomeItemWithFavourites;
                if (item != null)
                {
                    item.Artists.Start();
                }

                UpdateOfflineStatusOfHomeItems();
            }

            // Raised after the background work so bindings re-read Items and the loading state in
            // one pass.
            RaiseAllPropertiesChanged();
        }

        public override void PauseHook()
        {
            base.PauseHook();
            // Detaching here mirrors ResumeCoreAsync and stops background download events from
            // touching items while the screen is paused.
            _offlineMixesModel.StatusCalculated -= OnDownloadStatusCalculated;
            _offlineMixesModel.ProgressCalculated -= OnDownloadProgressCalculated;
            if (Items.AnySafe())
            {
                var item = Items.First().Item as HomeItemWithFavourites;
                if (item != null)
                {
                    item.Artists.Pause();
                }
            }
        }

        private void OnDownloadStatusCalculated(object sender, OfflineEventArgs e)
        {
            UpdateDownload(e);
        }

        private void OnDownloadProgressCalculated(object sender, OfflineEventArgs e)
        {
            UpdateDownload(e);
        }

        /// <summary>
        /// Status and progress events are handled the same way: the first item whose mix is
        /// equivalent to the event's mix gets the event's status and progress, and events for mixes
        /// not on the home screen are dropped.
        /// </summary>
        private void UpdateDownload(OfflineEventArgs e)
        {
            try
            {
                if (e.OfflineMix != null && e.OfflineMix.Mix != null)
                {
                    var item = Items?.FirstOrDefault(x => x.Item.Mix != null && x.Item.Mix.IsEquivalent(e.OfflineMix.Mix));
                    if (item != null)
                    {
                        UpdateItemDownloadInformation(item, e.OfflineMix.DownloadStatus, e.OfflineMix.DownloadProgress);
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // Do nothing - Collection is being updated by other thread, thi seems to happen when initially
                // refreshing home screen feed
            }
        }

        private void UpdateOfflineStatusOfHomeItems()
        {
            if (Items != null)
            {
                // Iterates over a snapshot copy so a concurrent change to the live collection
                // cannot break the loop. An item with no matching offline mix is reset to None
                // with progress 0, which clears any stale tag.
                foreach (var homeItem in new List<MixWrapper<HomeItem>>(Items))
                {
                    if (homeItem?.Item?.Mix != null)
                    {
                        var matchingOfflineMix = _offlineMixesModel.OfflineMixes?.FirstOrDefault(offlineMix => homeItem.Item.Mix.IsEquivalent(offlineMix.Mix));
                        if (matchingOfflineMix != null)
                        {
                            UpdateItemDownloadInformation(homeItem, matchingOfflineMix.DownloadStatus, matchingOfflineMix.DownloadProgress);
                        }
                        else
                        {
                            UpdateItemDownloadInformation(homeItem, DownloadStatus.None, 0);
                        }
                    }
                }
            }
        }

        private void UpdateItemDownloadInformation(MixWrapper<HomeItem> item, DownloadStatus status, double progress)
        {
            // Both properties are written through the UI dispatcher because callers run on
            // background threads or on event threads, while the wrappers are bound to the view.
            Dispatcher.ToUiLazy(() =>
            {
                item.DownloadStatus = status;
                item.DownloadProgress = progress;
            });
        }

        /// <summary>
        /// GenreSelection items ignore primary taps. Analytics are recorded before playback starts,
        /// so they reflect the tapped tile even if playback fails.
        /// </summary>
        private async void OnPrimaryItemCommand(MixWrapper<HomeItem> wrapper)
        {
            if (wrapper != null)
            {
                if (wrapper.Item.ItemType == HomeItemType.GenreSelection)
                {
                    return;
                }

                RecordPrimaryAnalytics(wrapper);

                // Play Mix
                if (wrapper.Item.ItemType == HomeItemType.MyMix)
                {
                    // MyMix plays through PlayMe and is not touched, so it keeps its place in the
                    // list.
                    await _playback.PlayMe(null).ConfigureAwait(false);
                }
                else
                {
                    await _playback.PlayMix(wrapper.Item.Mix).ConfigureAwait(false);

                    // Promote individual artist home items to the top
                    await _homescreen.TouchItemAsync(wrapper.Item).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Only MyMix, ArtistMix and GenreMix react; any other item type falls through the switch
        /// and nothing happens.
        /// </summary>
        private async void OnSecondaryItemCommand(MixWrapper<HomeItem> wrapper)
        {
            if (wrapper != null)
            {
                switch (wrapper.Item.ItemType)
                {
                    case HomeItemType.MyMix:
                        {
                            RecordSecondaryAnalytics(wrapper);
                            ShowViewModel<GenreSelectionViewModel>();
                            return;
                        }
                    case HomeItemType.ArtistMix:
                    case HomeItemType.GenreMix:
                        {
                            // Check that the mix can actually be offlined, then optimistically update the fake corner tag
                            if (_offlineMixesModel.CanOfflineMix(wrapper.Item.Mix))
                            {
                                // The tag becomes IsQueued before the offline request completes.
                                // It is reverted to None below only when OfflineMix returns false
                                // and an equivalent mix is still found in Items.
                                wrapper.DownloadStatus = DownloadStatus.IsQueued;
                            }

                            // Offline the mix
                            if (!await _playback.OfflineMix(wrapper.Item.Mix, false))
                            {
                                // Update the fake corner tag
                                var item = Items?.FirstOrDefault(x => x.Item.Mix != null && x.Item.Mix.IsEquivalent(wrapper.Item.Mix));
                                if (item != null)
                                {
                                    wrapper.DownloadStatus = DownloadStatus.None;
                                }
                            }
                            return;
                        }
                }
            }
        }

        /// <summary>
        /// The source tag is registered only when non-empty, and the list position only when the
        /// wrapper is still in Items, since IndexOf gives -1 otherwise. The target id is "mymix"
        /// for MyMix, otherwise the mix id, otherwise "artistseededmix" when any seed is an artist.
        /// A mix matching none of these registers no target, and ImageTile is registered as the
        /// control in every case.
        /// </summary>
        private void RecordPrimaryAnalytics(MixWrapper<HomeItem> wrapper)
        {
            if (!string.IsNullOrEmpty(wrapper.Item.Source))
            {
                NavigationAnalyticsCollector.RegisterSourceTag(wrapper.Item.Source);
            }

            var index = Items.IndexOf(wrapper);
            if (index >= 0)
            {
                NavigationAnalyticsCollector.RegisterSourceIndex(index);
            }

            if (wrapper.Item.Mix != null)
            {
                if (wrapper.Item.ItemType == HomeItemType.MyMix)
                {
                    NavigationAnalyticsCollector.RegisterTargetId("mymix");
                }
                else if (wrapper.Item.Mix.Id != null)
                {
                    NavigationAnalyticsCollector.RegisterTargetId(wrapper.Item.Mix.Id);
                }
                else if (wrapper.Item.Mix.Seeds.AnySafe(s => s.Type == Nokia.Music.Types.SeedType.Artist))
                {
                    NavigationAnalyticsCollector.RegisterTargetId("artistseededmix");
                }
            }

            NavigationAnalyticsCollector.RegisterControl(NavigationControl.ImageTile);
        }

        /// <summary>
        /// Only MyMix registers a control here; ArtistMix and GenreMix taps record no secondary
        /// analytics.
        /// </summary>
        private void RecordSecondaryAnalytics(MixWrapper<HomeItem> wrapper)
        {
            if (wrapper.Item.ItemType == HomeItemType.MyMix)
            {
                NavigationAnalyticsCollector.RegisterControl(NavigationControl.ChangeMyMixGenreSelection);
            }
        }
    }
}
