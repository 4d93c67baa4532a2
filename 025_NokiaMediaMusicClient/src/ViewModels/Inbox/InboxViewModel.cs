/*
 * Backs the inbox page that shows notification messages and the signed-in user's favourite
 * artists, grouped alphabetically. NavigatedToHook subscribes to sign-in, inbox and
 * favourites-cache events and starts loading, and NavigatedFromHook detaches them, except
 * UserChanged, which stays attached. Messages flow from the lazily created notification inbox into
 * a virtualised list whose page events drive the busy flag and remote read marking. Favourites
 * flow from the lazily created cache into FavouriteArtistsCacheOrdered, always rebuilt on the UI
 * dispatcher through RefreshFavourites. A user change discards both the grouped list and the inbox
 * and rebuilds them for the new user.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.DeeplinkRedirect;
using Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.Models.Store;
using Nokia.Media.MusicClient.ViewModels;
using Nokia.Music;
using Nokia.Music.Features.Favourites;
using Nokia.Music.Features.Notifications;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private.Types.Inbox;
using Nokia.Music.Private.Types.Relationships;
using Nokia.Music.Types;
using Nokia.Service.Media;
using Nokia.Utilities;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.LiveTiles;
using Nokia.Utilities.Phone.Navigation;
using Nokia.Utilities.Phone.Tasks;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.ViewModels.Inbox
{
    /// <summary>
    /// This is the InboxViewModel is used to present a Users Relationships and Notifications.
    /// </summary>
    public sealed class InboxViewModel : MusicViewModelBase
    {
        /// <summary>
        /// Name of the serialised dictionary read when nobody is signed in, so the last known
        /// user's favourites can still be shown offline.
        /// </summary>
        private const string UserDetailsCacheFile = "userdetails";

        /// <summary>
        /// Busy flag for favourite-artist work; set by adds, deletes, cache initialisation and
        /// background updates.
        /// </summary>
        private bool _artistCommandInProgress;

        private IFavouriteArtistsCache _favouriteArtistsCache;

        /// <summary>
        /// Time of the last favourites refresh; SyncFavourites compares it with
        /// FavouriteUpdater.LastFavouriteActionTimestamp to decide whether a refresh is needed.
        /// </summary>
        private DateTime _favouritesLastFetched;

        private bool _inboxCommandInProgress;

        /// <summary>
        /// Guards InitialiseInboxMessages so the virtualised list is built once per inbox;
        /// ResetInboxMessages clears it to force a rebuild.
        /// </summary>
        private bool _messagesInitalized;

        private INotificationInbox _notificationInbox;

        public InboxViewModel()
        {
            // All commands are created once here; FavouriteArtistsCacheOrdered is also created
            // only here and never replaced, so bindings keep one instance that is updated in place
            // with SwitchTo and Clear.
            this.InboxMessageSelectedCommand =
                new DelegateCommand<InboxMessage>(this.OnMessageSelectedCommand);
            this.AddFavouriteArtistCommand = new DelegateCommand(this.OnAddFavouriteArtistCommand);
            this.DeleteRelationshipCommand =
                new DelegateCommand<FavouriteArtistCacheItem>(this.OnDeleteRelationshipCommand);
            this.PinArtistCommand = new DelegateCommand<Relationship>(this.OnPinArtistCommand);
            this.RelationshipSelectedCommand =
                new DelegateCommand<FavouriteArtistCacheItem>(this.OnRelationshipSelectedCommand);
            this.SettingsCommand = new DelegateCommand(this.OnSettingsCommand);

            this.FavouriteArtistsCacheOrdered = new OptimisedObservableCollection<AlphaKeyGroup<FavouriteArtistCacheItem>>();
        }

        /// <summary>
        /// Dependencies are supplied through these publicly write-only setters, so they can only be
        /// set after the constructor has run and must not be used inside it.
        /// </summary>
        [Inject]
        public IArtistSelectorResultModel ArtistSelectorResultModel { private get; set; }

        [Inject]
        public IMusicClientLogger ClientLogger { private get; set; }

        [Inject]
        public IDeeplinkSupport DeeplinkSupport { private get; set; }

        [Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        [Inject]
        public ILiveTileManager LiveTileManager { private get; set; }

        [Inject]
        public ILiveTileNotificationPromptSettings LiveTileNotificationPromptSettings { private get; set; }

        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics { private get; set; }

        [Inject]
        public IPhoneTasks PhoneTasks { private get; set; }

        [Inject]
        public ISerialiser Serialiser { private get; set; }

        [Inject]
        public ISignInManager SignInManager { private get; set; }

        [Inject]
        public IStoreTileModel StoreTileModel { private get; set; }

        public ICommand AddFavouriteArtistCommand { get; private set; }

        public bool ArtistCommandInProgress
        {
            get
            {
                return this._artistCommandInProgress;
            }

            set
            {
                // Also raises DisplayDescriptionText so any binding that depends on the busy state
                // re-reads it.
                this.SetProperty(ref this._artistCommandInProgress, value, "ArtistCommandInProgress");
                this.RaisePropertyChanged("DisplayDescriptionText");
            }
        }

        public ICommand DeleteRelationshipCommand { get; private set; }

        public IFavouriteArtistsCache FavouriteArtistsCache
        {
            get
            {
                // Created on first read from the feature factory; if the factory returns null,
                // every later read calls it again.
                return this._favouriteArtistsCache ?? (this._favouriteArtistsCache = this.FeatureInjection.CreateFavouriteArtistsCache());
            }

            set
            {
                this.SetProperty(ref this._favouriteArtistsCache, value, "FavouriteArtistsCache");
            }
        }

        public OptimisedObservableCollection<AlphaKeyGroup<FavouriteArtistCacheItem>> FavouriteArtistsCacheOrdered { get; private set; }

        public INotificationInbox Inbox
        {
            get
            {
                // Same lazy pattern as the favourites cache: a null result from
                // CreateNotificationInbox is not stored, so each read retries; ResetInboxMessages
                // nulls the field to force a new inbox.
                return this._notificationInbox ??
                       (this._notificationInbox = this.FeatureInjection.CreateNotificationInbox());
            }
        }

        public bool InboxCommandInProgress
        {
            get
            {
                return this._inboxCommandInProgress;
            }

            set
            {
                this.SetProperty(ref this._inboxCommandInProgress, value, "InboxCommandInProgress");
            }
        }

        public ICommand InboxMessageSelectedCommand { get; private set; }

        public InboxMessagesVirtualisedList MessagesVirtual { get; set; }

        public bool NotificationsEnabled
        {
            get
            {
                return true;
            }
        
        }

        public ICommand PinArtistCommand { get; private set; }

        public ICommand RelationshipSelectedCommand { get; private set; }

        public ICommand SettingsCommand { get; private set; }

        /// <summary>
        /// Public batch entry point; shows the network error and returns if offline, and does
        /// nothing for an empty list.
        /// </summary>
        public void DeleteArtistRelationshipList(IList<FavouriteArtistCacheItem> artists)
        {
            this.DeleteRelationshipsByRefs(artists);
        }

        public void LoadMessages()
        {
            // Only acts once the inbox exists; it then detaches itself from SignInAttemptCompleted
            // so it runs once per subscription, and clears and re-initialises the virtualised list
            // so paging restarts from the beginning.
            if (this.InitialiseInboxMessages())
            {
                this.SignInManager.SignInAttemptCompleted -= this.LoadMessages;
                this.MessagesVirtual.Clear();
                this.MessagesVirtual.Initialise();
            }
        }

        public void LogPivotNavigation(string uri)
        {
            // Records the given pivot URI against the page currently shown by Navigation.
            this.MusicClientAnalytics.LogNavigation(uri, Navigation.CurrentPage);
        }

        public void MarkMessagesReadLocal()
        {
            // Requires both a signed-in user and an inbox; otherwise nothing is marked and the
            // live tile is left as it is.
            if (this.SignInManager.CurrentUser != null && this.Inbox != null)
            {
                this.Inbox.MarkMessagesAsSeenLocal();
                this.LiveTileManager.ClearNotificationDataFromMainTile();
            }
        }

        /// <summary>
        /// Allow the state of the inbox/favourite artist cache to be updated when the app is relaunched from Tombstone.
        /// </summary>
        /// <param name="checkForUnfavourites">Update the cache with any new favourites made in Explore.</param>
        public async Task SyncFavourites(bool checkForUnfavourites)
        {
            // Signed-out users are skipped entirely. When checkForUnfavourites is true, the
            // refresh only happens if a favourite action elsewhere is newer than our last fetch,
            // and any artist picked in the selector is then added; when false, the list is always
            // refreshed.
            if (this.SignInManager.CurrentUser != null)
            {
                if (checkForUnfavourites)
                {
                    if (FavouriteUpdater.LastFavouriteActionTimestamp > this._favouritesLastFetched)
                    {
                        this.RefreshFavourites();
                    }

                    await this.CreateRelationshipForFavouritedArtists();
                }
                else
                {
                    this.RefreshFavourites();
                }
            }
        }

        protected override void NavigatedFromHook()
        {
            base.NavigatedFromHook();
            // Detaches the handler added by LoadMessages' callers and the deferred sign-in handler
            // subscribed in NavigatedToHook.
            this.SignInManager.SignInAttemptCompleted -= this.LoadMessages;
            this.SignInManager.SignInAttemptCompleted -= this.OnSignInAttemptCompleted;
            this.FavouriteArtistsCache.RemovalFailure -= this.OnRemovalFailure;

            // Reading Inbox here may call the factory again if no inbox exists; the
            // MessagesUpdated handler is only removed when a user is signed in.
            if (this.SignInManager.CurrentUser != null && this.Inbox != null)
            {
                this.Inbox.MessagesUpdated -= this.OnNotificationInboxModelMessagesUpdated;
            }

            this.SignInManager.SigninStateChanged -= this.OnSignInManagerSigninStateChanged;

            if (this.MessagesVirtual != null)
            {
                this.MessagesVirtual.PageLoaded -= this.OnMessagesVirtualPageLoaded;
                this.MessagesVirtual.PageLoading -= this.OnMessagesVirtualPageLoading;
            }

            // The FavouriteArtistsCache getter creates a cache on demand, so this check only fails
            // when the factory itself returns null.
            if (this.FavouriteArtistsCache != null)
            {
                this.FavouriteArtistsCache.CollectionChanged -= this.FavouriteArtistsCacheCollectionChanged;
                this.FavouriteArtistsCache.BackgroundStatusChange -= this.FavouriteArtistsCacheOnBackgroundStatusChange;
            }
        }

        /// <summary>
        /// Order matters: event handlers are attached before messages and favourites load, so
        /// updates raised during loading are not missed. Favourites are awaited last because their
        /// initialisation may wait for an authenticated session.
        /// </summary>
        protected override async void NavigatedToHook()
        {
            base.NavigatedToHook();

            this.SignInManager.SigninStateChanged += this.OnSignInManagerSigninStateChanged;
            // Stays attached while the page is away, so a user change made elsewhere still
            // rebuilds the inbox; removed first so repeated visits attach it once.
            this.SignInManager.UserChanged -= this.OnSignInManagerUserChanged;
            this.SignInManager.UserChanged += this.OnSignInManagerUserChanged;

            this.FavouriteArtistsCache.RemovalFailure += this.OnRemovalFailure;

            if (this.Inbox != null)
            {
                this.Inbox.MessagesUpdated += this.OnNotificationInboxModelMessagesUpdated;

                // Return value ignored; the list is built once and later visits only force a
                // collection-changed notification.
                this.InitialiseInboxMessages();
            }
            else
            {
                // With no inbox yet (typically nobody signed in), message loading is deferred
                // until a sign-in attempt finishes. The handler is detached when the page is left.
                this.SignInManager.SignInAttemptCompleted += this.OnSignInAttemptCompleted;
            }

            await this.InitialiseFavoriteArtist();
        }

        /// <summary>
        /// Deferred path from NavigatedToHook: the inbox may only become available after sign-in,
        /// so the update handler is attached here before LoadMessages builds and loads the list.
        /// </summary>
        private void OnSignInAttemptCompleted()
        {
            if (this.Inbox != null)
            {
                this.Inbox.MessagesUpdated += this.OnNotificationInboxModelMessagesUpdated;
            }

            this.LoadMessages();
        }

        private async Task CreateRelationshipForFavouritedArtists()
        {
            // The selection is read and cleared straight away, so the same picked artist is added
            // only once even if SyncFavourites runs again.
            Nokia.Music.Types.Artist artist = this.ArtistSelectorResultModel.SelectedArtist;
            this.ArtistSelectorResultModel.SelectedArtist = null;
            if (artist != null)
            {
                // The busy flag brackets the add; the favourites-cache event handlers may also
                // change it while the cache updates.
                this.ArtistCommandInProgress = true;

                this.MusicClientAnalytics.LogArtistFavourited(Navigation.CurrentPage, false, artist.Id);

                this.FavouriteArtistsCache.AddByArtistId(artist.Id);
                this.RefreshFavourites();
                this.ArtistCommandInProgress = false;
            }
        }

        private void DeleteRelationshipByRef(FavouriteArtistCacheItem favouriteArtist)
        {
            // Removal needs the service, so offline deletes are refused with the generic network
            // message instead of editing the cache.
            if (!DeviceNetworkInformation.IsNetworkAvailable)
            {
                this.GenericNetworkUnavailableError();
                return;
            }

            // The true argument logs this as an unfavourite, the false in
            // CreateRelationshipForFavouritedArtists as a favourite.
            this.MusicClientAnalytics.LogArtistFavourited(Navigation.CurrentPage, true, favouriteArtist.Id);

            this.FavouriteArtistsCache.Remove(favouriteArtist);
        }

        private void DeleteRelationshipsByRefs(IList<FavouriteArtistCacheItem> favouriteArtist)
        {
            // The network check runs before the count check, so an empty list while offline still
            // shows the network error.
            if (!DeviceNetworkInformation.IsNetworkAvailable)
            {
                this.GenericNetworkUnavailableError();
                return;
            }

            if (favouriteArtist.Count > 0)
            {
                // Each item goes through DeleteRelationshipByRef, which checks the network again;
                // one refresh is done after the whole batch rather than per item.
                this.ArtistCommandInProgress = true;

                foreach (FavouriteArtistCacheItem artist in favouriteArtist)
                {
                    this.DeleteRelationshipByRef(artist);
                }

                this.ArtistCommandInProgress = false;
                this.RefreshFavourites();
            }
        }

        private void FavouriteArtistsCacheCollectionChanged(
            object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change in the cache rebuilds the grouped list, ends the busy state and records
            // the fetch time used by SyncFavourites.
            this.RefreshFavourites();

            this.ArtistCommandInProgress = false;
            this._favouritesLastFetched = DateTime.UtcNow;
        }

        private void FavouriteArtistsCacheOnBackgroundStatusChange(
            object sender, FavouriteBackgroundStatusEventArgs favouriteBackgroundStatusEventArgs)
        {
            // Busy only while the background status is Updating; any other status clears the flag.
            this.ArtistCommandInProgress = favouriteBackgroundStatusEventArgs.Status
                                           == FavouriteBackgroundUpdateStatusEnum.Updating;
        }

        private async Task InitialiseFavoriteArtist()
        {
            // Three cases: signed in with an uninitialised cache loads it after ensuring a
            // session; signed out tries the offline cache; signed in with an already initialised
            // cache only attaches the handlers.
            if (this.FavouriteArtistsCache != null)
            {
                this.FavouriteArtistsCache.CollectionChanged += this.FavouriteArtistsCacheCollectionChanged;
                this.FavouriteArtistsCache.BackgroundStatusChange += this.FavouriteArtistsCacheOnBackgroundStatusChange;

                if (this.SignInManager.CurrentUser != null && !this.FavouriteArtistsCache.IsInitalized)
                {
                    this.ArtistCommandInProgress = true;

                    // Cannot do this in background, since we need to wait until the service is reachable to go offline.
                    this.SignInManager.EnsureValidAuthenticatedSession(
                        async () =>
                        {
                            // The user is checked again inside the callback because the session
                            // check may end with nobody signed in; then the busy flag is cleared
                            // here, since no cache load will run.
                            if (this.SignInManager.CurrentUser != null)
                            {
                                await this.InitialiseFavouritesArtistCache();
                            }
                            else
                            {
                                this.ArtistCommandInProgress = false;
                            }
                        });
                }
                else if (this.SignInManager.CurrentUser == null)
                {
                    // Attempt to use offline favourite artist cache
                    try
                    {
                        // Failures such as a missing or unreadable user-details file are logged
                        // and swallowed so the page still opens without favourites.
                        await this.InitialiseOfflineFavouritesArtistCache();
                    }
                    catch (Exception e)
                    {
                        Logger.Error(
                            this,
                            "Exception when using FavouriteArtistCache offline: {0}",
                            e);
                    }
                }
            }
        }

        private void OnRemovalFailure(object sender, FavouriteFailureEventArgs e)
        {
            // Maps failures to messages: offline gives network-unavailable; online with
            // FailurePoint Other gives limited-network; online with any other failure point gives
            // a service error.
            if (DeviceNetworkInformation.IsNetworkAvailable)
            {
                if (e.FailurePoint == FavouriteFailurePointEnum.Other)
                {
                    this.GenericLimitedNetworkError();
                }
                else
                {
                    this.GenericServiceError(null);
                }
            }
            else
            {
                this.GenericNetworkUnavailableError();
            }
        }

        private async Task InitialiseFavouritesArtistCache()
        {
            // Requires a signed-in user; CurrentUser is dereferenced without a check, so callers
            // test it first.
            await this.FavouriteArtistsCache.Initialize(this.SignInManager.CurrentUser.ToUserId());

            this._favouritesLastFetched = DateTime.UtcNow;
        }

        private bool InitialiseInboxMessages()
        {
            // Builds the virtualised list only when an inbox exists and none was built yet; with
            // no inbox it returns false and leaves MessagesVirtual untouched.
            if (this.Inbox != null && !this._messagesInitalized)
            {
                this.MessagesVirtual = new InboxMessagesVirtualisedList(
                    this.FeatureInjection, 
                    this.Inbox, 
                    this.ApplicationDispatcher, 
                    1000);
                this.MessagesVirtual.Clear();
                // Raised because MessagesVirtual was just replaced with a new instance that
                // bindings must pick up.
                this.RaisePropertyChanged("MessagesVirtual");
                this._messagesInitalized = true;

                // Setup loading events
                this.MessagesVirtual.PageLoaded += this.OnMessagesVirtualPageLoaded;
                this.MessagesVirtual.PageLoading += this.OnMessagesVirtualPageLoading;
            }

            // Runs on every call once initialised, including repeat calls, so views re-read the
            // existing list.
            if (this._messagesInitalized)
            {
                this.MessagesVirtual.ForceNotifyCollectionChanged();
            }

            return this._messagesInitalized;
        }

        private async Task InitialiseOfflineFavouritesArtistCache()
        {
            // A null result, for example when no file was saved, skips offline loading. A
            // dictionary without a UserId entry makes the indexer throw KeyNotFoundException,
            // which InitialiseFavoriteArtist catches and logs.
            Dictionary<string, string> serialisedUserDetails = this.Serialiser
.Deserialize<Dictionary<string, string>>(UserDetailsCacheFile);

            if (serialisedUserDetails != null)
            {
                // Try to load the last refreshed cache with the last known UserId
                var offlineUserId = new OfflineUserId(serialisedUserDetails["UserId"]);
                await this.FavouriteArtistsCache.Initialize(offlineUserId);

                this._favouritesLastFetched = DateTime.UtcNow;
            }
        }

        private void MarkMessagesReadRemote()
        {
            if (this.SignInManager.CurrentUser != null && this.Inbox != null)
            {
                // Called after each page of messages finishes loading, so the server learns which
                // messages the user has seen.
                this.Inbox.MarkMessagesAsSeenRemote();
            }
        }

        private void OnAddFavouriteArtistCommand()
        {
            // The artist selector needs the service, so it is not opened offline; the artist
            // chosen there is consumed later by CreateRelationshipForFavouritedArtists.
            if (!DeviceNetworkInformation.IsNetworkAvailable)
            {
                this.GenericNetworkUnavailableError();
                return;
            }

            this.Navigation.NavigateTo("/Pages/NotificationInbox/ArtistSelector.xaml");
        }

        private void OnDeleteRelationshipCommand(FavouriteArtistCacheItem favouriteArtist)
        {
            this.DeleteRelationshipByRef(favouriteArtist);
        }

        private void OnMessageSelectedCommand(InboxMessage message)
        {
            // A supported deep link wins over a web link; a message with neither link only gets
            // marked read.
            if (message.DeepLink != null && this.DeeplinkSupport.IsSupportedDeeplink(message.DeepLink))
            {
                this.MusicClientAnalytics.LogSelectedNotification(message.DeepLink.OriginalString);
                this.Navigation.NavigateToDeepLink(message.DeepLink);
            }
            else if (message.WebLink != null)
            {
                this.MusicClientAnalytics.LogSelectedNotification(message.WebLink.OriginalString);
                this.PhoneTasks.LaunchWebBrowser(message.WebLink.OriginalString);
            }

            // Set in every case, even when no navigation happened.
            message.Read = true;
        }

        private void OnMessagesVirtualPageLoaded()
        {
            // Page events drive the busy indicator: loading sets it, loaded clears it, marks
            // messages seen remotely and re-notifies bindings.
            this.InboxCommandInProgress = false;
            this.MarkMessagesReadRemote();
            this.RaisePropertyChanged("MessagesVirtual");
        }

        private void OnMessagesVirtualPageLoading()
        {
            this.InboxCommandInProgress = true;
        }

        private async void OnNotificationInboxModelMessagesUpdated(object sender, EventArgs args)
        {
            if (this.Inbox != null)
            {
                // Messages of type Error must be ErrorInboxMessage instances, since Cast throws
                // InvalidCastException otherwise. Each is logged with its position; for example an
                // unparsable third message is reported at index 2.
                foreach (ErrorInboxMessage errorInboxMessage in 
                    this.Inbox.Messages.Where(m => m.Type == InboxMessageType.Error).Cast<ErrorInboxMessage>())
                {
                    this.ClientLogger.LogInfoAsync(
                        string.Format(
                            "Could not parse inbox message at index {0}: {1}", 
                            this.Inbox.Messages.IndexOf(errorInboxMessage), 
                            errorInboxMessage.ErrorMessage), 
                        ClientLogCategory.InboxError, 
                        errorInboxMessage.StackTrace);
                }

                // At least one unread message triggers the live-tile approval prompt; an all-read
                // inbox shows nothing.
                if (this.Inbox.Messages != null && this.Inbox.Messages.Count(x => !x.Read) > 0)
                {
                    await this.LiveTileNotificationPromptSettings.DisplayInboxApproval();
                }
            }
        }

        private void OnPinArtistCommand(Relationship relationship)
        {
            // Only artist entities can be pinned; relationships to any other entity type are
            // ignored.
            Nokia.Music.Types.Artist artist = relationship.Entity as Nokia.Music.Types.Artist;

            if (artist != null)
            {
                this.StoreTileModel.PinArtist(artist);
            }
        }

        private void OnRelationshipSelectedCommand(FavouriteArtistCacheItem favouriteArtist)
        {
            // Placeholder {0} gets the Id and {1} the Name, so the query becomes
            // artistName=Name&artistId=Id.
            this.Navigation.NavigateTo(
                "/Pages/Store/StoreArtistDrilldown.xaml?artistName={1}&artistId={0}", favouriteArtist.Id, favouriteArtist.Name);
        }

        private void OnSettingsCommand()
        {
            this.Navigation.NavigateTo("/Pages/Settings/FavouritesSettings.xaml");
        }

        private void OnSignInManagerSigninStateChanged(SignedInState state, bool territoryChangeForced)
        {
            // Initialises the cache for a newly signed-in user only if it was not loaded yet; the
            // Initialize result is not awaited before the refresh.
            if (!this.FavouriteArtistsCache.IsInitalized && this.SignInManager.CurrentUser != null)
            {
                this.FavouriteArtistsCache.Initialize(this.SignInManager.CurrentUser.ToUserId());
                this.RefreshFavourites();
            }
        }

        private async void OnSignInManagerUserChanged()
        {
            // Nothing is reset when the change leaves nobody signed in.
            if (this.SignInManager.CurrentUser != null)
            {
                // Clear the collections incase the user has changed.
                if (this.FavouriteArtistsCacheOrdered != null)
                {
                    // Cleared on the UI thread first so the previous user's artists are not shown
                    // while the new user's cache loads.
                    this.ApplicationDispatcher.UiDispatch(() => this.FavouriteArtistsCacheOrdered.Clear());
                }

                await this.InitialiseFavouritesArtistCache();

                // A page load in progress is left to finish rather than resetting the inbox
                // underneath it.
                if (!this.InboxCommandInProgress)
                {
                    this.ResetInboxMessages();
                }
            }
        }

        private void RefreshFavourites()
        {
            // The rebuild runs on the UI thread because it changes a bound collection; the
            // timestamp is taken when the work is queued, not when it runs.
            this.ApplicationDispatcher.UiDispatch(this.ConvertFavouritesToAlphaList);
            this._favouritesLastFetched = DateTime.UtcNow;
        }

        private void ConvertFavouritesToAlphaList()
        {
            // A non-empty cache whose items are all hidden still goes through CreateGroups, with
            // an empty list.
            if (this.FavouriteArtistsCache.Count > 0)
            {
                List<FavouriteArtistCacheItem> visibleList =
                    this.FavouriteArtistsCache.ToArray().Where(x => x != null && x.Visible).ToList();
                this.FavouriteArtistsCacheOrdered.SwitchTo(
                    AlphaKeyGroup<FavouriteArtistCacheItem>.CreateGroups(
                        visibleList,
                        Thread.CurrentThread.CurrentCulture,
                        s => s.SortName,
                        true));
            }
            else
            {
                this.FavouriteArtistsCacheOrdered.Clear();
            }
        }

        private void ResetInboxMessages()
        {
            // Nulling the field makes the next Inbox read create a fresh inbox for the current
            // user; clearing the flag lets InitialiseInboxMessages build a new list over it.
            this._notificationInbox = null;
            this._messagesInitalized = false;
            this.InitialiseInboxMessages();
            // LoadMessages then finds the list initialised, clears it and starts paging from the
            // start.
            this.LoadMessages();
        }
    }
}
