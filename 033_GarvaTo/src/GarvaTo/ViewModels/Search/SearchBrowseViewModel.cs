/*
 * Drives a music search screen: a term is sent as three parallel catalogue searches (tracks,
 * albums, artists), and each answer fills its own incrementally loaded collection that later pages
 * extend on demand. While the term is typed, suggestions are fetched from the suggestions engine.
 * After each search a default tab is chosen and the tab and empty-state flags are set. Result rows
 * carry commands to play, open details, add to a playlist, and download, retry or remove offline
 * copies. Between ResumeHookAsync and PauseHook the model listens to player and librarian download
 * events to keep each row's playing and download state current.
 */
#region Using Directives

using GarvaTo.ViewModels.Library;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Download;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Helpers;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Player;
using GarvaTo.Features.Search;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Models;
using GarvaTo.Navigation;
using Nokia.Music.Private;
using Nokia.Music.Private.Types;
using GarvaTo.Strings;
using Nokia.Music.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Music;

#endregion

namespace GarvaTo.ViewModels.Search
{
    /// <summary>
    /// Playlist-mode members used below (TrackSearchIsInPlaylistMode, SelectedPlaylistId,
    /// SelectedPlaylistIdParameter, AddSongToPlaylist) are inherited from the base view model.
    /// </summary>
    public class SearchBrowseViewModel : PlaylistsExtentionViewModel
    {
        /// <summary>
        /// Items requested per search call; page n starts at index PageSize * n, so page 2 asks for
        /// items 40 to 59.
        /// </summary>
        internal const int PageSize = 20;
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly ILibrarian _librarian;
        private readonly IAnalyticsEngine _analyticsEngine;
        private string _albumsResultsText;
        private string _artistsResultsText;
        private bool _enableAlbumSearchTab;
        private bool _enableArtistSearchTab;
        private bool _enableNoSearchResults;
        private bool _enableTrackSearchTab;
        private string _searchTerm;
        private SearchResultTab _selectedTab;
        private bool _showResults;
        private IList<string> _suggestions;
        private string _tracksResultsText;
        /// <summary>
        /// The three totals come from the first search's TotalResults and are read back by the
        /// collections through the delegates passed in the constructor.
        /// </summary>
        private int _totalTrackResults;
        private int _totalAlbumResults;
        private int _totalArtistResults;
        
        public SearchBrowseViewModel(ISuggestionsEngine suggestionsEngine, 
            IInitiatePlayback initiatePlayback,
            ILibrarian librarian,
            IAnalyticsEngine analyticsEngine,
            IIncrementalCollectionFactory collectionFactory)
        {
            // Each collection gets the matching load-more method plus a function that reads the
            // current total, so its paging always sees the totals set by the latest LoadResults.
            SuggestionsEngine = suggestionsEngine;
            _initiatePlayback = initiatePlayback;
            _librarian = librarian;
            _analyticsEngine = analyticsEngine;
            TrackSearchResults = collectionFactory.Create<SearchResult<Product>>(OnLoadMoreTracksCommand , () => TotalTrackResults);
            AlbumSearchResults = collectionFactory.Create<SearchResult<Product>>(OnLoadMoreAlbumsCommand, () => TotalAlbumResults );
            ArtistSearchResults = collectionFactory.Create<SearchResult<Artist>>(OnLoadMoreArtistsCommand, () => TotalArtistResults );
        }

        public OptimisedObservableCollection<SearchResult<Product>> TrackSearchResults { get; private set; }

        public OptimisedObservableCollection<SearchResult<Product>> AlbumSearchResults { get; private set; }

        public OptimisedObservableCollection<SearchResult<Artist>> ArtistSearchResults { get; private set; }

        public override NavigationPage NavigationPageName { get { return NavigationPage.SearchBrowse; } }

        protected override bool SupportsMiniPlayer { get { return true; } }

        /// <summary>
        /// Each read of this and the other command properties builds a new command object around
        /// the same handler.
        /// </summary>
        public ICommand AlbumSearchTabSelectedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {                   
                    SetCurrentTab(SearchResultTab.Albums);
                });
            }
        }

        public string AlbumsResultsText
        {
            get
            {
                return _albumsResultsText;
            }
            set
            {
                // Only a real change of text raises PropertyChanged, so repeated searches with
                // equal counts do not refresh the binding.
                if (!_albumsResultsText.EqualsSafe(value))
                {
                    _albumsResultsText = value;
                    RaisePropertyChanged(() => AlbumsResultsText);
                }
            }
        }

        public IAsyncMusicCommand<SearchResult<Artist>> ArtistSearchResultSelectedCommand
        {
            get
            {
                return new PremiumAsyncCommand<SearchResult<Artist>>(OnArtistSearchResultSelected);
            }
        }

        public ICommand ArtistSearchTabSelectedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SetCurrentTab(SearchResultTab.Artists);
                });       
            }
        }

        public IAsyncMusicCommand<SearchResult<Artist>> ArtistSelectedForPlaybackCommand
        {
            get { return new PremiumAsyncCommand<SearchResult<Artist>>(OnArtistSelectedForPlaybackCommand); }
        }

        public IAsyncMusicCommand<SearchResult<Product>> DownloadTrackCommand
        {
            get
            {
                return new PremiumAsyncCommand<SearchResult<Product>>(OnDownloadTrackCommand);
            }
        }

        public IAsyncMusicCommand<SearchResult<Product>> RetryDownload
        {
            get
            {
                return new PremiumAsyncCommand<SearchResult<Product>>(OnRetryDownload);
            }
        }

        public IAsyncMusicCommand<SearchResult<Product>> RemoveDownload
        {
            get
            {
                return new AsyncCommand<SearchResult<Product>>(OnRemoveDownload);
            }
        }

        public IAsyncMusicCommand<int> LoadMoreTracksCommand
        {
            get
            {
                return new AsyncCommand<int>(OnLoadMoreTracksCommand);
            }
        }

        public IAsyncMusicCommand<int> LoadMoreAlbumsCommand
        {
            get
            {
                return new AsyncCommand<int>(OnLoadMoreAlbumsCommand);
            }
        }

        public IAsyncMusicCommand<int> LoadMoreArtistsCommand
        {
            get
            {
                return new AsyncCommand<int>(OnLoadMoreArtistsCommand);
            }
        }

        /// <summary>
        ///  Marks a track as pending offline download, adds the song to the library, serialises the track
        ///  and sends users to the library view.
        /// </summary>
        /// <param name="trackSearchResult">track search result</param>
        private async Task OnDownloadTrackCommand(SearchResult<Product> trackSearchResult)
        {
            // Analytics are recorded before the network check, so a tap counts even when it ends
            // in the network error.
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.Search_Control_DownloadTrack);

            if (DeviceDetails.IsNetworkAvailable)
            {
                // With a network but no item there is nothing to add or serialise, so the command
                // ends silently.
                if (trackSearchResult?.Item == null)
                {
                    return;
                }

                if (!trackSearchResult.IsOffline)
                {
                    // Mark as downloading in UI now and add the track to the library. 
                    trackSearchResult.DownloadStatus = DownloadStatus.PendingOffline;
                    // The row shows PendingOffline before the await, so the UI reacts while the
                    // librarian is still adding the song.
                    var result = await _librarian.AddSong(Song.FromProduct(trackSearchResult.Item));

                    // NoResponse marks the row offline and returns without navigating.
                    // SongAlreadyAdded clears the pending state, marks it offline and falls
                    // through to navigation. Any other status marks the row Failed and returns.
                    switch (result.Status)
                    {
                        case AddProductOperationState.NoResponse:
                            trackSearchResult.IsOffline = true;
                            return;
                        case AddProductOperationState.SongAlreadyAdded:
                            trackSearchResult.DownloadStatus = DownloadStatus.None;
                            trackSearchResult.IsOffline = true;
                            break;
                        default:
                            trackSearchResult.DownloadStatus = DownloadStatus.Failed;
                            return;
                    }
                }

                // Rows already offline skip the add and come straight here. The album lookup
                // supplies the album's artist id as the sole performer of TakenFrom, so the
                // serialised track carries it into the library view.
                var album = _librarian.FetchAlbumDetails(trackSearchResult.Item.TakenFrom.Id);
                if (album != null)
                {
                    trackSearchResult.Item.TakenFrom.Performers = new[] { new Artist { Id = album.ArtistId } };
                }

                // serialise the track result so that the correct tracklist can be loaded and displayed in the library
                var trackSerialized = SerialisationHelper.SerialiseToString(trackSearchResult.Item);

                // The library view receives the serialised product through its filePath parameter.
                ShowViewModel<LibraryViewModel>(new { filePath = trackSerialized });
            }
            else
            {
                // The string code identifies which call site raised the network error; SBVM1 to
                // SBVM4 are each used once in this class.
                MessageBoxService.ShowGarvaToError(ErrorState.NetworkUnavailable, "SBVM4");
            }
        }

        public IAsyncMusicCommand<SearchResult<Product>> DownloadAlbumCommand
        {
            get
            {
                return new PremiumAsyncCommand<SearchResult<Product>>(OnDownloadAlbumCommand);
            }
        }

        /// <summary>
        /// Follows the track download flow, with two differences: an album that is not yet offline
        /// is only added and never navigated to, and an already-added album gets a dialog instead
        /// of a status change.
        /// </summary>
        private async Task OnDownloadAlbumCommand(SearchResult<Product> albumSearchResult)
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.Search_Control_DownloadTrack);

            if (DeviceDetails.IsNetworkAvailable)
            {
                if (albumSearchResult != null && albumSearchResult.Item != null)
                {
                    // if the album is available offline, don't add it again - go straight to the library view.
                    if (albumSearchResult.IsOffline)
                    {
                        // serialise the album result so that the correct tracklist can be loaded and displayed
                        string albumSerialized = SerialisationHelper.SerialiseToString(albumSearchResult.Item);
                        ShowViewModel<LibraryViewModel>(new {filePath = albumSerialized});
                    }
                    else
                    {
                        // PendingOffline is set before the librarian call so the row shows
                        // progress at once.
                        albumSearchResult.DownloadStatus = DownloadStatus.PendingOffline;

                        var result = await _librarian.AddAlbum(albumSearchResult.Item);

                        // AlbumAlreadyAdded only shows the dialog; the row's DownloadStatus is not
                        // touched in this branch.
                        if (result.Status == AddProductOperationState.AlbumAlreadyAdded)
                        {
                            MessageBoxService.ShowDialog(new MessageBoxInfo()
                            {
                                MessageType = MessageBoxType.OkCancel,
                                MessageTitle = Translation.C_UnlimitedOfflineAlbumAlreadyHeading,
                                MessageBody = new[] { Translation.C_UnlimitedOfflineAlbumAlreadyBody },
                                PositiveButtonLabel = Translation.C_OkButton,
                            });
                        }
                        else if (result.Status != AddProductOperationState.NoResponse)
                        {
                            albumSearchResult.DownloadStatus = DownloadStatus.Failed;
                        }
                        else
                        {
                            albumSearchResult.IsOffline = true;
                        }
                    }
                }
            }
            else
            {
                MessageBoxService.ShowGarvaToError(ErrorState.NetworkUnavailable, "SBVM3");
            }
        }

        public string ArtistsResultsText
        {
            get
            {
                return _artistsResultsText;
            }
            set
            {
                if (!_artistsResultsText.EqualsSafe(value))
                {
                    _artistsResultsText = value;
                    RaisePropertyChanged(() => ArtistsResultsText);
                }
            }
        }

        public bool EnableAlbumSearchTab
        {
            get
            {
                return _enableAlbumSearchTab;
            }
            set
            {
                // SetProperty is used for the flags, so bindings are notified only when the value
                // actually changes.
                SetProperty(ref _enableAlbumSearchTab, value);
            }
        }

        public bool EnableArtistSearchTab
        {
            get
            {
                return _enableArtistSearchTab;
            }
            set
            {
                SetProperty(ref _enableArtistSearchTab, value);
            }
        }

        public bool EnableNoSearchResults
        {
            get
            {
                return _enableNoSearchResults;
            }
            set
            {
                SetProperty(ref _enableNoSearchResults, value);
            }
        }


        /// <summary>
        /// The three Enable*SearchTab flags are written together by SetCurrentTab, so that at most
        /// the selected tab's flag is true.
        /// </summary>
        public bool EnableTrackSearchTab
        {
            get
            {
                return _enableTrackSearchTab;
            }
            set
            {
                SetProperty(ref _enableTrackSearchTab, value);
            }
        }

        /// <summary>
        /// Besides the binding, this total feeds the track collection's count function and decides
        /// in LoadResults whether a loading placeholder is appended.
        /// </summary>
        public int TotalTrackResults
        {
            get
            {
                return _totalTrackResults;
            }
            set
            {
                SetProperty(ref _totalTrackResults, value);
            }
        }

        public int TotalAlbumResults
        {
            get
            {
                return _totalAlbumResults;
            }
            set
            {
                SetProperty(ref _totalAlbumResults, value);
            }
        }

        public int TotalArtistResults
        {
            get
            {
                return _totalArtistResults;
            }
            set
            {
                SetProperty(ref _totalArtistResults, value);
            }
        }

        /// <summary>
        /// DoPlayProduct branches on category: tracks play alone, anything else is played as an
        /// album.
        /// </summary>
        public IAsyncMusicCommand<SearchResult<Product>> PlayProductCommand { get { return new PremiumAsyncCommand<SearchResult<Product>>(DoPlayProduct); } }

        public IAsyncMusicCommand<SearchResult<Product>> ProductSearchResultSelectedCommand { get { return new PremiumAsyncCommand<SearchResult<Product>>(OnProductSearchResultSelected); } }

        public IMusicCommand<SearchResult<Product>> ProductSearchResultDownloadErrorCommand { get { return new Command<SearchResult<Product>>(OnProductSearchResultDownloadError); } }       

        /// <summary>
        /// Runs SearchAsync with the current SearchTerm.
        /// </summary>
        public IAsyncMusicCommand SearchCommand { get { return new PremiumAsyncCommand(SearchAsync); } }

        public IMusicCommand<string> SearchItemSelecetedCommand { get { return new Command<string>(OnSearchItemSelecetedCommand); } }

        /// <summary>
        /// The term is written to the field, not the property, so choosing a suggestion raises no
        /// PropertyChanged and does not start a new suggestion fetch before the search.
        /// </summary>
        private async void OnSearchItemSelecetedCommand(string searchTerm)
        {
            _searchTerm = searchTerm;
            await SearchAsync();
        }

        public IMusicCommand<SearchBoxSuggestionsRequest> SearchRequestedCommand { get { return new Command<SearchBoxSuggestionsRequest>(OnSearchRequest); } }

        public string SearchTerm
        {
            get
            {
                return _searchTerm;
            }
            set
            {
                // Ignore any suggestions that the user's device may forcibly add (that 
                // are case differences) apart from when the user explicitly modifies the 
                // search term (performs a search, fires a property changed event without 
                // trailing off to suggestions results or removes all characters etc)
                if (!_searchTerm.EqualsSafe(value, StringComparison.CurrentCultureIgnoreCase))
                {
                    _searchTerm = value;
                    RaisePropertyChanged(() => SearchTerm);

                    // The lambda is fire-and-forget: the setter returns before suggestions arrive,
                    // and a null answer leaves the previous list in place.
                    value.IfNotNull(async (v) =>
                    {
                        // Try and get the suggestions from local / remote sources, but don't navigate back into my thread when we're done
                        var suggestions = await SuggestionsEngine.GetSuggestionsAsync(v).ConfigureAwait(false);
                        if (suggestions != null)
                        {
                            // Because of ConfigureAwait(false) this assignment, and its
                            // PropertyChanged, may run off the UI thread.
                            Suggestions = suggestions;
                        }
                    });

                    // If the search term is completely emptied, remove any existing suggestions
                    if (string.IsNullOrEmpty(value) && Suggestions != null)
                    {
                        Suggestions.Clear();
                    }                    
                }
            }
        }

        public SearchResultTab SelectedTab
        {
            get { return _selectedTab; }
            // Set only through SetCurrentTab, which also recomputes the tab and empty-state flags.
            set { SetProperty(ref _selectedTab, value);}
        }

        public bool ShowResults
        {
            get
            {
                return _showResults;
            }
            set
            {
                SetProperty(ref _showResults, value);
            }
        }

        public IList<string> Suggestions
        {
            get
            {
                return _suggestions;
            }
            // No equality check here, so every assignment raises PropertyChanged, even with the
            // same list.
            set
            {
                _suggestions = value;
                RaisePropertyChanged(() => Suggestions);
            }
        }

        public ISuggestionsEngine SuggestionsEngine { get; private set; }

        public ICommand TrackSearchTabSelectedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SetCurrentTab(SearchResultTab.Tracks);
                });   
            }
        }

        public string TracksResultsText
        {
            get
            {
                return _tracksResultsText;
            }
            set
            {
                if (!_tracksResultsText.EqualsSafe(value))
                {
                    _tracksResultsText = value;
                    RaisePropertyChanged(() => TracksResultsText);
                }
            }
        }

        /// <summary>
        /// Undoes exactly the five subscriptions made in ResumeHookAsync, so events raised while
        /// paused never reach this model.
        /// </summary>
        public override void PauseHook()
        {
            PlayerDetails.Changed -= PlayerOnPlayerDetailsChanged;
            _librarian.DownloadSongStatusChangedEventHandler -= this.LibrarianOnDownloadSongStatusChangedEventHandler;
            _librarian.DownloadSongProgressChangedEventHandler -= this.LibrarianOnDownloadSongProgressChangedEventHandler;
            _librarian.DownloadAlbumStatusChangedEventHandler -= this.LibrarianDownloadAlbumStatusChangedEventHandler;
            _librarian.DownloadAlbumProgressChangedEventHandler -= this.LibrarianDownloadAlbumProgressChangedEventHandler;
            base.PauseHook();
        }

        /// <summary>
        /// The subscriptions come before UpdateDownloadingItemsState, so a download change arriving
        /// during the reconciliation is still delivered as an event.
        /// </summary>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            PlayerDetails.Changed += PlayerOnPlayerDetailsChanged;
            _librarian.DownloadSongStatusChangedEventHandler += this.LibrarianOnDownloadSongStatusChangedEventHandler;
            _librarian.DownloadSongProgressChangedEventHandler += this.LibrarianOnDownloadSongProgressChangedEventHandler;
            _librarian.DownloadAlbumStatusChangedEventHandler += this.LibrarianDownloadAlbumStatusChangedEventHandler;
            _librarian.DownloadAlbumProgressChangedEventHandler += this.LibrarianDownloadAlbumProgressChangedEventHandler;
            // Events missed while paused are made up for here by resetting rows whose downloads
            // ended in the meantime.
            UpdateDownloadingItemsState();
            await base.ResumeHookAsync(suppressNavigation);
        }

        /// <summary>
        /// Resets the download state of results that the librarian is no longer downloading
        /// </summary>
        private void UpdateDownloadingItemsState()
        {
            // Candidates are rows in any intermediate state, that is any status other than None or
            // Downloaded; a null collection gives an empty list.
            var albumsInProgress = AlbumSearchResults != null
                ? AlbumSearchResults.Where(r => r.DownloadStatus != DownloadStatus.None && r.DownloadStatus != DownloadStatus.Downloaded).ToList()
                : new List<SearchResult<Product>>();

            if (albumsInProgress.AnySafe())
            {
                var downloadingAlbums = _librarian.GetDownloadingAlbums();
                // A candidate is reset only when no album the librarian is downloading has its id;
                // for example, if rows 5 and 9 are pending but only 9 is downloading, row 5
                // returns to None with progress 0.
                foreach (var albumResult in albumsInProgress.Where(x => downloadingAlbums.All(v => v.Id != x.Item.Id)))
                {
                    Logger.Debug(this, "Album '{0}' no longer downloading, resetting status", albumResult.Item.Name);
                    albumResult.DownloadStatus = DownloadStatus.None;
                    albumResult.DownloadProgress = 0d;
                }
            }

            // Same reconciliation for tracks, checked against the librarian's downloading songs.
            var tracksInProgress = TrackSearchResults != null
                ? TrackSearchResults.Where(r => r.DownloadStatus != DownloadStatus.None && r.DownloadStatus != DownloadStatus.Downloaded).ToList()
                : new List<SearchResult<Product>>();

            if (tracksInProgress.AnySafe())
            {
                var downloadingTracks = _librarian.GetDownloadingSongs();
                foreach (var trackResult in tracksInProgress.Where(x => downloadingTracks.All(v => v.Id != x.Item.Id)))
                {
                    Logger.Debug(this, "Track '{0}' no longer downloading, resetting status", trackResult.Item.Name);
                    trackResult.DownloadStatus = DownloadStatus.None;
                    trackResult.DownloadProgress = 0d;
                }
            }
        }

        /// <summary>
        /// The "SearchTerm" key must match the one read in ReloadFromBundle.
        /// </summary>
        public IDictionary<string, string> SaveState()
        {
            var result = new Dictionary<string, string>();
            result.Add("SearchTerm", SearchTerm);
            return result;
        }

        /// <summary>
        /// async void, so the base reload and the restored search are not awaited by the caller.
        /// </summary>
        protected override async void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            // The term is restored and searched only when CheckAppInitialisation returns true;
            // otherwise the bundle is ignored.
            if (CheckAppInitialisation())
            {
                // Going through the setter also starts a suggestion fetch for the restored term.
                SearchTerm = state.Data["SearchTerm"];
                await SearchAsync();
            }
        }

        /// <summary>
        /// Play a track, otherwise play the album.
        /// </summary>
        private async Task DoPlayProduct(SearchResult<Product> result)
        {
            // Anything that is not a Track, such as an Album or Ep, is handed to PlayAlbum.
            if (result.Item.Category == Category.Track)
            {
                await _initiatePlayback.Play(result.Item);
            }
            else
            {
                await _initiatePlayback.PlayAlbum(result.Item);
            }
        }

        /// <summary>
        /// Navigation happens synchronously; the returned task is already complete.
        /// </summary>
        private Task OnArtistSearchResultSelected(SearchResult<Artist> result)
        {
            if (result.Item == null)
            {
                return TaskUtility.NoOperation();
            }

            NavigationAnalyticsCollector.RegisterControl(NavigationControl.Search_Control_SelectArtist);

            MvxBundle bundle = new MvxBundle();

            // In playlist mode the playlist id is forwarded, so the artist page can keep adding to
            // the same playlist.
            if (TrackSearchIsInPlaylistMode)
            {
                bundle.Data.Add(new KeyValuePair<string, string>(SelectedPlaylistIdParameter, SelectedPlaylistId));
            }

            // The artist page gets its id and name as strings under these keys.
            bundle.Data.Add(new KeyValuePair<string, string>("artistId", result.Item.Id));
            bundle.Data.Add(new KeyValuePair<string, string>("artistName", result.Item.Name));

            ShowViewModel<ArtistDetailsViewModel>(bundle);

            return TaskUtility.NoOperation();
        }

        private async Task OnArtistSelectedForPlaybackCommand(SearchResult<Artist> artistSearchItem)
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.Search_Control_PlayArtistMix);
            await _initiatePlayback.PlayArtist(artistSearchItem.Item);
        }

        /// <summary>
        /// Nothing happens at all unless unlimited on-demand is allowed; the method then returns a
        /// completed task.
        /// </summary>
        private Task OnProductSearchResultSelected(SearchResult<Product> result)
        {
            if (result.Item == null)
            {
                return TaskUtility.NoOperation();
            }

            if (OnDemandLimit.IsUnlimitedOnDemandAllowed)
            {
                switch (result.Item.Category)
                {
                    case Category.Album:
                    case Category.Ep:
                        NavigationAnalyticsCollector.RegisterControl(NavigationControl.Search_Control_SelectAlbum);

                        MvxBundle albumBundle = new MvxBundle();

                        if (TrackSearchIsInPlaylistMode)
                        {
                            albumBundle.Data.Add(new KeyValuePair<string, string>(SelectedPlaylistIdParameter, SelectedPlaylistId));
                        }

                        // The album is passed as a serialised string, and showArtistInfoLink is
                        // the string form of true.
                        albumBundle.Data.Add(new KeyValuePair<string, string>("albumJson", SerialisationHelper.SerialiseToString(result.Item)));
                        albumBundle.Data.Add(new KeyValuePair<string, string>("showArtistInfoLink", true.ToString()));
                        ShowViewModel<AlbumDetailsViewModel>(albumBundle);
                        break;
                    case Category.Track:
                        NavigationAnalyticsCollector.RegisterControl(NavigationControl.Search_Control_SelectTrack);
                        // For tracks the playback task is returned, so the caller awaits the
                        // actual play.
                        return DoPlayProduct(result);
                    case Category.Playlist:
                        // Playlists and any category not handled above throw rather than being
                        // ignored.
                        throw new NotSupportedException();
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// The dialog labels and sub page are derived from the row's current DownloadStatus, so it
        /// must hold the failure state when this runs.
        /// </summary>
        private void OnProductSearchResultDownloadError(SearchResult<Product> searchResult)
        {
            if (DeviceDetails.IsNetworkAvailable)
            {
                MessageBoxService.ShowDialog(new MessageBoxInfo()
                        {
                            MessageTitle = searchResult.DownloadStatus.ToOnDemandErrorTitle(),
                            MessageBody = new[] { searchResult.DownloadStatus.ToOnDemandErrorBody() },
                            NegativeButtonLabel = Translation.C_RetryButton,
                            NegativeButtonAction = async result =>
                            {
                                await RetryDownload.ExecuteAsync(searchResult);
                            },
                            PositiveButtonLabel = Translation.C_DeleteButton,
                            PositiveButtonAction = async result =>
                            {
                                await RemoveDownload.ExecuteAsync(searchResult);
                            },
                            SubPageName = searchResult.DownloadStatus.ToOnDemandNavigationSubPage(),
                            NegativeNavigationControl = NavigationControl.MessageBox_MoreInfo,
                            PositiveNavigationControl = NavigationControl.MessageBox_Delete,
                            StayOnCurrentPage = true
                        });
            }
            else
            {
                MessageBoxService.ShowGarvaToError(ErrorState.NetworkUnavailable, "SBVM2");
            }
        }

        /// <summary>
        /// Update the search result's download status and restart the download process
        /// </summary>
        /// <param name="searchResult"></param>
        private async Task OnRetryDownload(SearchResult<Product> searchResult)
        {
            if (searchResult?.Item != null)
            {
                searchResult.DownloadStatus = DownloadStatus.PendingOffline;

                // Only Track goes to RetryAddSong; every other category is retried as an album.
                var result = searchResult.Item.Category == Category.Track
                                 ? await _librarian.RetryAddSong(Song.FromProduct(searchResult.Item))
                                 : await _librarian.RetryAddAlbum(searchResult.Item);

                if (result.Status != AddProductOperationState.NoResponse)
                {
                    searchResult.DownloadStatus = DownloadStatus.Failed;
                }
                else
                {
                    searchResult.IsOffline = true;
                }
            }
        }

        private async Task OnRemoveDownload(SearchResult<Product> searchResult)
        {
            // Only Album goes to DeleteAlbum; every other category, Ep included, is removed
            // through DeleteSong.
            if (searchResult.Item.Category == Category.Album)
            {
                await _librarian.DeleteAlbum(Album.FromProduct(searchResult.Item));
            }
            else
            {
                await _librarian.DeleteSong(Song.FromProduct(searchResult.Item));
            }

            // The row is reset on the UI thread after the delete finishes, whatever thread the
            // await resumed on.
            Dispatcher.ToUi(() =>
                {
                    searchResult.DownloadStatus = DownloadStatus.None;
                    searchResult.IsOffline = false;
                });
        }

        /// <summary>
        /// Answers the search box's suggestion request. Complete is called in every case, so the
        /// box is released even when the query is empty and no suggestions are set.
        /// </summary>
        private async void OnSearchRequest(SearchBoxSuggestionsRequest request)
        {
            if (!string.IsNullOrEmpty(request.QueryText))
            {
                // With ConfigureAwait(false) both assignments below may run off the UI thread.
                var suggestions = await SuggestionsEngine.GetSuggestionsAsync(request.QueryText).ConfigureAwait(false);

                Suggestions = suggestions;
                request.Suggestions = suggestions;
            }

            request.Complete();
        }

        private async Task SearchAsync()
        {
            // The previous results are hidden while loading, so stale rows are not shown next to a
            // new term.
            IsLoading = true;
            ShowResults = false;

            // The check against the suggestion list must happen before ClearResults and the
            // search, which feed the analytics flag.
            bool termFromSuggestions = Suggestions?.Contains(SearchTerm) == true;
            SuggestionsEngine.ClearResults();

            // All three requests start before any is awaited, so they run in parallel and cost the
            // time of the slowest.
            var trackSearchTask = SearchTracks(0);
            var albumSearchTask = SearchAlbums(0);
            var artistSearchTask = SearchArtists(0);

            await Task.WhenAll(trackSearchTask, albumSearchTask, artistSearchTask);

            Dispatcher.ToUi(() =>
                {
                    // The error dialog appears only if all three searches fail, and it uses the
                    // track search's error. If even one succeeds, results are loaded, including
                    // empty ones from the failed searches.
                    if (!trackSearchTask.Result.Succeeded
                        && !albumSearchTask.Result.Succeeded
                        && !artistSearchTask.Result.Succeeded)
                    {
                        MessageBoxService.ShowGarvaToError(trackSearchTask.Result.AsGarvaToError(), "SBVM1");
                        IsLoading = false;
                        // The analytics event for a failed search reports zero results of each
                        // kind.
                        SendSearchAnalytics(termFromSuggestions, 0, 0, 0);
                    }
                    else
                    {
                        LoadResults(trackSearchTask.Result, albumSearchTask.Result, artistSearchTask.Result);
                        SendSearchAnalytics(termFromSuggestions);

                        IsLoading = false;
                        ShowResults = true;

                        // Force update of player-based search result properties
                        PlayerOnPlayerDetailsChanged(PlayerDetails);

                        // Artists are preferred, then albums, then tracks. With 0 artists and 5
                        // albums the Albums tab opens. A count includes any loading placeholder.
                        var defaultTab = ArtistSearchResults.Any() ? SearchResultTab.Artists
                                             : AlbumSearchResults.Any() ? SearchResultTab.Albums
                                             : SearchResultTab.Tracks;
                        // Playlist mode overrides the choice with Tracks whenever tracks exist,
                        // since only tracks are added to playlists.
                        if (TrackSearchIsInPlaylistMode && TrackSearchResults.Any())
                        {
                            defaultTab = SearchResultTab.Tracks;
                        }
                        SetCurrentTab(defaultTab);
                    }
                });
        }

        /// <summary>
        /// The three search helpers differ only in category: relevance order, descending, a page of
        /// PageSize, cancelled by the global token.
        /// </summary>
        private Task<ListResponse<MusicItem>> SearchArtists(int page)
        {
            return MusicClient.SearchAsync(
                SearchTerm, Category.Artist, null, OrderBy.Relevant, SortOrder.Descending,
                startIndex: PageSize * page,
                itemsPerPage: PageSize,
                cancellationToken: GlobalCancellationToken
            );
        }

        private Task<ListResponse<MusicItem>> SearchAlbums(int page)
        {
            return MusicClient.SearchAsync(
                SearchTerm, Category.Album, null, OrderBy.Relevant, SortOrder.Descending,
                startIndex: PageSize * page,
                itemsPerPage: PageSize,
                cancellationToken: GlobalCancellationToken
            );
        }

        private Task<ListResponse<MusicItem>> SearchTracks(int page)
        {
            return MusicClient.SearchAsync(
                SearchTerm, Category.Track, null, OrderBy.Relevant, SortOrder.Descending,
                startIndex: PageSize * page,
                itemsPerPage: PageSize,
                cancellationToken: GlobalCancellationToken
            );
        }

        private void LoadResults(ListResponse<MusicItem> trackResults, ListResponse<MusicItem> albumResults, ListResponse<MusicItem> artistResults)
        {
            // A missing total counts as 0, which leaves the collection without a loading
            // placeholder.
            TotalTrackResults = trackResults.TotalResults ?? 0;
            TotalAlbumResults = albumResults.TotalResults ?? 0;
            TotalArtistResults = artistResults.TotalResults ?? 0;

            Dispatcher.ToUi(() =>
                {
                    // A missing result list is replaced by an empty list before conversion, so the
                    // collection is emptied instead of throwing.
                    TrackSearchResults.ReplaceWith(ConvertToTrackSearchResults(trackResults.Result ?? new List<MusicItem>()));
                    AlbumSearchResults.ReplaceWith(ConvertToAlbumSearchResults(albumResults.Result ?? new List<MusicItem>()));
                    ArtistSearchResults.ReplaceWith(ConvertToArtistSearchResults(artistResults.Result ?? new List<MusicItem>()));

                    // Update results text
                    TracksResultsText = MaxCount(GarvaTo.Strings.Translation.C_SearchResultsTabTracksButton, trackResults.TotalResults);
                    AlbumsResultsText = MaxCount(GarvaTo.Strings.Translation.C_SearchResultsTabAlbumsButton, albumResults.TotalResults);
                    ArtistsResultsText = MaxCount(GarvaTo.Strings.Translation.C_SearchResultsTabArtistsButton, artistResults.TotalResults);

                    // A placeholder row is appended when the total is above what was loaded; for
                    // example, a total of 45 with 20 rows loaded adds one. LoadMore removes it and
                    // appends the next page.
                    if (TotalArtistResults > ArtistSearchResults.Count)
                    {
                        ArtistSearchResults.Add(new LoadingSearchResult<Artist>(null, Dispatcher, false));
                    }

                    if (TotalAlbumResults > AlbumSearchResults.Count)
                    {
                        AlbumSearchResults.Add(new LoadingSearchResult<Product>(null, Dispatcher, false));
                    }

                    if (TotalTrackResults > TrackSearchResults.Count)
                    {
                        TrackSearchResults.Add(new LoadingSearchResult<Product>(null, Dispatcher, false));
                    }
                });
        }

        /// <summary>
        /// The filters run lazily when ReplaceWith or AddRange enumerates them. FetchSongIds is
        /// called for each track to set the third constructor argument, which is true for tracks
        /// whose id the librarian has.
        /// </summary>
        private IEnumerable<SearchResult<Product>> ConvertToTrackSearchResults(List<MusicItem> list)
        {
            return list.Where(x => x is Product).Cast<Product>().Where(p => p.Category == Category.Track).Select(prod =>
            {
                return new SearchResult<Product>(prod, Dispatcher, _librarian.FetchSongIds().Contains(prod.Id));
            });
        }

        private IEnumerable<SearchResult<Product>> ConvertToAlbumSearchResults(List<MusicItem> list)
        {
            // Albums with no tracks are dropped, so a page can come back shorter than PageSize.
            // Every album row starts with false.
            return list.Where(x => x is Product)
                    .Cast<Product>()
                    .Where(p => (p.Category == Category.Album) && (p.TrackCount > 0))
                    .Select(prod => new SearchResult<Product>(prod, Dispatcher, false));     
        }

        private IEnumerable<SearchResult<Artist>> ConvertToArtistSearchResults(List<MusicItem> list)
        {
            // Only Artist items survive; other categories in the response are dropped.
            return list.Where(x => x is Artist).Cast<Artist>().Select(a =>
                {
                    return new SearchResult<Artist>(a, Dispatcher, false);
                });
        }

        private string MaxCount(string format, int? count = null)
        {
            // A null count fails the lifted comparison and is formatted as null; 1000 becomes
            // "999+", and 999 stays "999".
            if (count > 999)
            {
                return string.Format(format, "999+");
            }

            return string.Format(format, count);
        }

        /// <summary>
        /// The counts are those of the loaded collections, placeholder rows included, not the
        /// server totals.
        /// </summary>
        private void SendSearchAnalytics(bool termFromSuggestions)
        {
            SendSearchAnalytics(
                termFromSuggestions,
                ArtistSearchResults?.Count ?? 0,
                TrackSearchResults?.Count ?? 0,
                AlbumSearchResults?.Count ?? 0);
        }

        private void SendSearchAnalytics(bool termFromSuggestions, int artists, int tracks, int albums)
        {
            // Each count is stored under its own kind of result, so the order of the parameters
            // matters to callers.
            Dictionary<UserEventCount, int> resultCounts = new Dictionary<UserEventCount, int>
                {
                    {UserEventCount.SearchArtistCount, artists},
                    {UserEventCount.SearchTrackCount, tracks},
                    {UserEventCount.SearchAlbumCount, albums}
                };

            _analyticsEngine.Process(new UserEvent
                {
                    Action = UserEventAction.Search,
                    SearchTerm = SearchTerm,
                    FromSuggestion = termFromSuggestions,
                    ResultCounts = resultCounts
                });
        }

        /// <summary>
        /// Only the selected tab's flag can be true, and only when its collection has items;
        /// EnableNoSearchResults is true when that collection is null or empty.
        /// </summary>
        private void SetCurrentTab(SearchResultTab thisTab)
        {
            SelectedTab = thisTab;
            switch (thisTab)
            {
                case SearchResultTab.Tracks:
                    EnableAlbumSearchTab = false;
                    EnableArtistSearchTab = false;
                    EnableTrackSearchTab = TrackSearchResults.AnySafe();

                    if (TrackSearchResults != null && TrackSearchResults.Count > 0)
                    {
                        EnableNoSearchResults = false;
                    }
                    else
                    {
                        EnableNoSearchResults = true;
                    }                    
                    
                    break;
                case SearchResultTab.Albums:
                    EnableTrackSearchTab = false;
                    EnableArtistSearchTab = false;
                    EnableAlbumSearchTab = AlbumSearchResults.AnySafe();

                    if (AlbumSearchResults != null && AlbumSearchResults.Count > 0)
                    {
                        EnableNoSearchResults = false;
                    }
                    else
                    {
                        EnableNoSearchResults = true;
                    }                   
                    break;
                case SearchResultTab.Artists:
                    EnableTrackSearchTab = false;
                    EnableAlbumSearchTab = false;
                    EnableArtistSearchTab = ArtistSearchResults.AnySafe();


                    if (ArtistSearchResults != null && ArtistSearchResults.Count > 0)
                    {
                        EnableNoSearchResults = false;
                    }
                    else
                    {
                        EnableNoSearchResults = true;
                    }                   
                    
                    break;
            }
        }

        private async Task LoadMore<T>(Func<int, Task<ListResponse<MusicItem>>> searchTask, int page, Func<List<MusicItem>, IEnumerable<SearchResult<T>>> filterFunc, OptimisedObservableCollection<SearchResult<T>> collection) where T : MusicItem
        {
            // The page is fetched off the UI thread; all collection changes happen in the
            // dispatched block.
            var nextPage = await searchTask(page);
            Dispatcher.ToUi(() =>
            {
                if (nextPage.Succeeded)
                {
                    // New rows are appended before the placeholder is removed. First then finds
                    // the old placeholder, which sits before the new rows.
                    collection.AddRange(filterFunc(nextPage.Result));
                    collection.Remove(collection.First(x => x is LoadingSearchResult<T>));

                    // Another placeholder is added only while rows remain; with StartIndex 20,
                    // ItemsPerPage 20 and a total of 45, 40 < 45 adds one, while the page at 40
                    // reaches 60 and adds none.
                    if (nextPage.StartIndex + nextPage.ItemsPerPage < nextPage.TotalResults)
                    {
                        collection.Add(new LoadingSearchResult<T>(null, Dispatcher, false));
                    }
                }
                else
                {
                    // On failure the last row, which is the placeholder added by the previous
                    // load, is removed and paging stops.
                    collection.Remove(collection.Last());
                }
            });
        }

        /// <summary>
        /// The three load-more handlers bind LoadMore to their category's search, filter and
        /// collection; page is supplied by the collection or by the LoadMore*Command properties.
        /// </summary>
        private async Task OnLoadMoreTracksCommand(int page)
        {
            await LoadMore(SearchTracks, page, ConvertToTrackSearchResults, TrackSearchResults);
        }

        private async Task OnLoadMoreAlbumsCommand(int page)
        {
            await LoadMore(SearchAlbums, page, ConvertToAlbumSearchResults, AlbumSearchResults);
        }

        private async Task OnLoadMoreArtistsCommand(int page)
        {
            await LoadMore(SearchArtists, page, ConvertToArtistSearchResults, ArtistSearchResults);
        }

        /// <summary>
        /// Clears the flag on only the first playing row of each list; PlayerOnPlayerDetailsChanged
        /// marks at most one row per list.
        /// </summary>
        private void UnselectPlayingSong()
        {
            if (TrackSearchResults != null)
            {
                var songSearchResult = TrackSearchResults.FirstOrDefault(x => x.IsPlaying);
                if (songSearchResult != null)
                {
                    songSearchResult.IsPlaying = false;
                }
            }

            if (AlbumSearchResults != null)
            {
                var albumSearchResult = AlbumSearchResults.FirstOrDefault(x => x.IsPlaying);
                if (albumSearchResult != null)
                {
                    albumSearchResult.IsPlaying = false;
                }
            }
        }

        private void PlayerOnPlayerDetailsChanged(IPlayerDetails playerDetails)
        {
            UnselectPlayingSong();

            // Rows are marked only for on-demand streaming; otherwise everything stays unmarked
            // after the clear above.
            if (TrackSearchResults != null && PlayerModel.CurrentPlayable is OnDemandPlayable && playerDetails.IsStreaming)
            {
                // The track row is matched by song id and the album row by album id; the
                // null-conditional Item skips placeholder rows that have no item.
                var songSearchResult = TrackSearchResults.FirstOrDefault(x => x.Item?.Id == playerDetails.SongId);
                if (songSearchResult != null)
                {
                    songSearchResult.IsPlaying = true;
                }
            }

            if (AlbumSearchResults != null && PlayerModel.CurrentPlayable is OnDemandPlayable && playerDetails.IsStreaming)
            {
                var albumSearchResult = AlbumSearchResults.FirstOrDefault(x => x.Item?.Id == playerDetails.AlbumId);
                if (albumSearchResult != null)
                {
                    albumSearchResult.IsPlaying = true;
                }
            }
        }

        private void LibrarianDownloadAlbumProgressChangedEventHandler(object sender,
            LibrarianProgressEventArgs<IAlbum> librarianAlbumProgressEventArgs)
        {
            IAlbum album = librarianAlbumProgressEventArgs.Item;
            if (AlbumSearchResults != null)
            {
                var albumSearchResult = AlbumSearchResults.FirstOrDefault(x => x.Item?.Id == album.Id);
                // Updates are skipped for rows already shown as Downloaded and for unchanged
                // progress, which avoids redundant logging and notifications.
                if (albumSearchResult != null && 
                    albumSearchResult.DownloadStatus != DownloadStatus.Downloaded && 
                    albumSearchResult.DownloadProgress != librarianAlbumProgressEventArgs.Progress)
                {
                    Logger.Info(this, "Download Update {0}: {1}%->{2}%", album.Id, albumSearchResult.DownloadProgress, librarianAlbumProgressEventArgs.Progress);
                    albumSearchResult.DownloadProgress = librarianAlbumProgressEventArgs.Progress;
                }
            }
        }

        private void LibrarianDownloadAlbumStatusChangedEventHandler(object sender,
            LibrarianStatusEventArgs<IAlbum> librarianAlbumStatusEventArgs)
        {
            IAlbum album = librarianAlbumStatusEventArgs.Item;
            if (AlbumSearchResults != null)
            {
                var albumSearchResult = AlbumSearchResults.FirstOrDefault(x => x.Item?.Id == album.Id);
                // Unlike the song handler, this one accepts events for rows in None, so an album
                // download started elsewhere also shows up on its search row.
                if (albumSearchResult != null && 
                    albumSearchResult.DownloadStatus != DownloadStatus.Downloaded && 
                    albumSearchResult.DownloadStatus != librarianAlbumStatusEventArgs.Status)
                {
                    Logger.Info(this, "Download Update {0}: {1}->{2}", album.Id, albumSearchResult.DownloadStatus, librarianAlbumStatusEventArgs.Status);
                    albumSearchResult.DownloadStatus = librarianAlbumStatusEventArgs.Status;
                    if (albumSearchResult.DownloadStatus == DownloadStatus.Downloaded)
                    {
                        // The status stays at Downloaded for 1.2 seconds before reverting to None,
                        // without blocking the thread that raised the event.
                        Task.Delay(1200).ContinueWith(t => Dispatcher.ToUi(() =>
                            albumSearchResult.DownloadStatus = DownloadStatus.None));
                    }
                }
            }
        }

        private void LibrarianOnDownloadSongStatusChangedEventHandler(object sender,
            LibrarianStatusEventArgs<ISong> librarianDownloadEventArgs)
        {
            ISong song = librarianDownloadEventArgs.Item;
            if (TrackSearchResults != null)
            {
                var songSearchResult = TrackSearchResults.FirstOrDefault(x => x.Item?.Id == song.Id);
                // Only rows already in an intermediate state are updated; rows in None or
                // Downloaded ignore status events.
                if (songSearchResult != null && 
                    songSearchResult.DownloadStatus != DownloadStatus.Downloaded && 
                    songSearchResult.DownloadStatus != DownloadStatus.None &&
                    songSearchResult.DownloadStatus != librarianDownloadEventArgs.Status)
                {
                    Logger.Info(this, "Download Update {0}: {1}->{2}", song.Id, songSearchResult.DownloadStatus, librarianDownloadEventArgs.Status);
                    songSearchResult.DownloadStatus = librarianDownloadEventArgs.Status;
                    if (songSearchResult.DownloadStatus == DownloadStatus.Downloaded)
                    {
                        // Shows Downloaded briefly and then returns the row to None on the UI
                        // thread, as for albums, without blocking the event's thread.
                        Task.Delay(1200).ContinueWith(t => Dispatcher.ToUi(() =>
                            songSearchResult.DownloadStatus = DownloadStatus.None));
                    }
                }
            }
        }

        private void LibrarianOnDownloadSongProgressChangedEventHandler(object sender, LibrarianProgressEventArgs<ISong> librarianDownloadEventArgs)
        {
            ISong song = librarianDownloadEventArgs.Item;
            if (TrackSearchResults != null)
            {
                var songSearchResult = TrackSearchResults.FirstOrDefault(x => x.Item?.Id == song.Id);
                // The rule matches the album progress handler: Downloaded rows and unchanged
                // values are ignored.
                if (songSearchResult != null && 
                    songSearchResult.DownloadStatus != DownloadStatus.Downloaded && 
                    songSearchResult.DownloadProgress != librarianDownloadEventArgs.Progress)
                {
                    Logger.Info(this, "Download Update {0}: {1}%->{2}%", song.Id, songSearchResult.DownloadProgress, librarianDownloadEventArgs.Progress);
                    songSearchResult.DownloadProgress = librarianDownloadEventArgs.Progress;
                }
            }
        }

        public IAsyncMusicCommand<SearchResult<Product>> AddProductToPlaylist
        {
            get
            {
                return new PremiumAsyncCommand<SearchResult<Product>>(DoAddProductToPlaylist);
            }
        }

        /// <summary>
        /// The product is converted to a playlist song and handed to the inherited
        /// AddSongToPlaylist, which decides which playlist receives it.
        /// </summary>
        private Task DoAddProductToPlaylist(SearchResult<Product> result)
        {
            IPlaylistSong playlistSong = PlaylistSong.FromProduct(result.Item);
            return AddSongToPlaylist(playlistSong);
        }
    }
}
