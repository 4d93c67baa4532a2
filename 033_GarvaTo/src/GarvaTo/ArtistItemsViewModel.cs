/*
 * Shows one artist's albums or tracks as a paged list, with the kind chosen by a key that Init
 * receives along with the artist id. ResumeHookAsync subscribes to the librarian's download
 * events, brings visible rows up to date with downloads in progress, and loads the first page when
 * the list is empty. PauseHook unsubscribes from those events. Later pages arrive through the
 * incremental collection, which calls OnLoadMoreItemsCommand with a page number; a loading
 * placeholder row at the end stands for results not yet fetched. The row commands switch between
 * play, navigate, download and add-to-playlist depending on the key, and the on-demand actions
 * fall back to upsell prompts. Each row's download status is written both by these commands and by
 * the librarian event handlers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Cloud;
using GarvaTo.Features.Download;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Player;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.Upsell;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Navigation;
using Nokia.Music.Private.Settings;
using GarvaTo.Strings;
using Nokia.Music.Types;
using GarvaTo.Features.Helpers;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.Library;
using GarvaTo.ViewModels.Search;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using Nokia.Music;

namespace GarvaTo
{
    /// <summary>
    /// Init must run before the first ResumeHookAsync, because loading reads both ItemsToShow and
    /// the artist id that Init stores.
    /// </summary>
    public class ArtistItemsViewModel : PlaylistsExtentionViewModel
    {
        /// <summary>
        /// The commands test only one of the two keys each, so any other value gets their fallback
        /// branch: ItemSelectionCommand navigates to album details and ItemFirstCommand downloads a
        /// track.
        /// </summary>
        public const string AlbumItemsKey = "album";
        public const string TrackItemsKey = "track";
        /// <summary>
        /// Items requested per call; page n starts at offset n * 20, so page 2 asks for items 40 to
        /// 59.
        /// </summary>
        private const int PageSize = 20;

        private readonly IOnDemandConfiguration _onDemandConfiguration;
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly IUpsellService _upsellService;
        private readonly ILibrarian _librarian;
        private readonly ICurrentStoreConfiguration _config;
        private string _itemsToShow;

        private string _artistId;
        /// <summary>
        /// The total the server reports for the artist; the collection reads it through a getter,
        /// and the loaders compare it with the row count to decide whether a placeholder row is
        /// needed.
        /// </summary>
        private int _totalItemResults;

        public override NavigationPage NavigationPageName
        {
            get
            {
                switch (ItemsToShow)
                {
                    case AlbumItemsKey:
                        return NavigationPage.ArtistAlbumsPivotPage;

                    case TrackItemsKey:
                        return NavigationPage.ArtistTracksPivotPage;

                    // An unrecognised key is logged and treated as the albums page, so navigation
                    // still has a target.
                    default:
                        Logger.Error(this, "ArtistItem viemmodel received unknown keys");
                        return NavigationPage.ArtistAlbumsPivotPage;
                }
            }
        }

        public string ItemsToShow
        {
            get { return _itemsToShow; }
            set
            {
                // The value is stored before the title is chosen, and a value that is neither key
                // leaves ViewTitle as it was.
                SetProperty(ref _itemsToShow, value, "ItemsToShow");
                switch (value)
                {
                    case AlbumItemsKey:
                        ViewTitle = Translation.C_ArtistPageAlbumsHeading;
                        return;

                    case TrackItemsKey:
                        ViewTitle = Translation.C_ArtistPageTracksHeading;
                        return;
                }
            }
        }

        public int TotalItemResults
        {
            get { return _totalItemResults; }
            set { SetProperty(ref _totalItemResults, value, "TotalItemResults"); }
        }

        protected override bool SupportsMiniPlayer
        {
            get { return true; }
        }

        public OptimisedObservableCollection<ProductWrapper> ArtistItemsResults { get; private set; }

        /// <summary>
        /// True when unlimited on-demand is allowed or an upsell for on-demand tracks would be
        /// shown, so the row menu appears either to act or to prompt.
        /// </summary>
        public bool ShowKebab { get { return _config.OnDemandSettings.UnlimitedOnDemandAllowed || _upsellService.ShowUpsellForOnDemandTracks(); } }

        public ArtistItemsViewModel(
            IUpsellService upsellService,
            ILibrarian librarian,
            IInitiatePlayback initiatePlayback,
            IOnDemandConfiguration onDemandConfiguration,
            IIncrementalCollectionFactory collectionFactory,
            ICurrentStoreConfiguration config)
        {
            _onDemandConfiguration = onDemandConfiguration;
            _initiatePlayback = initiatePlayback;
            _upsellService = upsellService;
            _librarian = librarian;
            _config = config;

            // The page loader is passed along with a lambda that reads TotalItemResults each time
            // it is called, so the collection sees the total that LoadArtistItems sets later
            // rather than the zero present at construction.
            ArtistItemsResults = collectionFactory.Create<ProductWrapper>(OnLoadMoreItemsCommand, () => TotalItemResults);
            ArtistItemsResults.SetDispatcher(Dispatcher);
        }

        /// <summary>
        /// Same test as ShowKebab, but packaged as a delegate so it is evaluated when invoked
        /// instead of when the property is read.
        /// </summary>
        public Func<bool> ShowKebabAction { get { return () => _config.OnDemandSettings.UnlimitedOnDemandAllowed || _upsellService.ShowUpsellForOnDemandTracks(); } }

        /// <summary>
        /// Only loaded rows are searched, matched on the album id; rows already Complete are
        /// skipped so a late progress event cannot change a finished row. This handler changes
        /// progress only, never status.
        /// </summary>
        private void LibrarianDownloadAlbumProgressChangedEventHandler(object sender, LibrarianProgressEventArgs<IAlbum> librarianAlbumProgressEventArgs)
        {
            IAlbum album = librarianAlbumProgressEventArgs.Item;

            if (ArtistItemsResults != null && ArtistItemsResults.Count > 0)
            {
                ProductWrapper item = ArtistItemsResults.FirstOrDefault(x => x.Details.Id == album.Id);
                if ((item != null) && item.DownloadStatus != DownloadStatus.Complete)
                {
                    // update album progress
                    Logger.Info(this, "Download Update {0}: {1} {2}", album.Id, item.DownloadProgress, item.DownloadStatus);

                    item.DownloadProgress = librarianAlbumProgressEventArgs.Progress;
                }
            }
        }

        /// <summary>
        /// Runs only while tracks are shown. Rows whose status is None or Complete are ignored, so
        /// only rows that a command has put into a download state (for example Queing) follow these
        /// events.
        /// </summary>
        private void LibrarianOnDownloadSongStatusChangedEventHandler(object sender, LibrarianStatusEventArgs<ISong> librarianSongDownloadEventArgs)
        {
            ISong song = librarianSongDownloadEventArgs.Item;

            if (ArtistItemsResults != null && ArtistItemsResults.Count > 0 && ItemsToShow == TrackItemsKey)
            {
                ProductWrapper item = ArtistItemsResults.FirstOrDefault(x => x.Details.Id == song.Id);
                if (item != null
                    && item.DownloadStatus != DownloadStatus.Complete
                    && item.DownloadStatus != DownloadStatus.None)
                {
                    Logger.Info(this, "Download Update {0}: {1} {2}", song.Id, song.DownloadProgress, librarianSongDownloadEventArgs.Status);
                    // Progress is copied from the song itself, while the status comes from the
                    // event arguments.
                    item.DownloadProgress = song.DownloadProgress;

                    item.DownloadStatus = librarianSongDownloadEventArgs.Status;

                    // Complete is shown for 1.2 seconds and then reset to None, without blocking
                    // the thread that raised the librarian event.
                    if (item.DownloadStatus == DownloadStatus.Complete)
                    {
                        // leave it for a second to show we are complete
                        Task.Delay(1200).ContinueWith(t => Dispatcher.ToUi(() =>
                            item.DownloadStatus = DownloadStatus.None));
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the song handler, this one does not check ItemsToShow and also updates rows whose
        /// status is None. A row that reaches Complete is switched back to None on the UI thread
        /// after 1.2 seconds.
        /// </summary>
        private void LibrarianDownloadAlbumStatusChangedEventHandler(object sender, LibrarianStatusEventArgs<IAlbum> librarianAlbumStatusEventArgs)
        {
            IAlbum album = librarianAlbumStatusEventArgs.Item;

            if (ArtistItemsResults != null && ArtistItemsResults.Count > 0)
            {
                ProductWrapper item = ArtistItemsResults.FirstOrDefault(x => x.Details.Id == album.Id);
                if (item != null && item.DownloadStatus != DownloadStatus.Complete)
                {
                    {
                        Logger.Info(this, "Download Update {0}: {1} {2}", album.Id, item.DownloadProgress, item.DownloadStatus);
                        item.DownloadStatus = librarianAlbumStatusEventArgs.Status;

                        if (item.DownloadStatus == DownloadStatus.Complete)
                        {
                            // leave it for a second to show we are complete
                            Task.Delay(1200).ContinueWith(t => Dispatcher.ToUi(() =>
                                item.DownloadStatus = DownloadStatus.None));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A new command is built on every read, so the action follows the current key: tracks
        /// play, and anything else opens album details.
        /// </summary>
        public IAsyncMusicCommand<ProductWrapper> ItemSelectionCommand
        {
            get
            {
                if (_itemsToShow == TrackItemsKey)
                {
                    return new AsyncCommand<ProductWrapper>(DoPlayTrackCommand);
                }
                return new AsyncCommand<ProductWrapper>(DoAlbumDetailNavigate);
            }
        }

        /// <summary>
        /// Opens the retry-or-delete dialog for a failed row, which in turn runs RetryDownload or
        /// RemoveDownload.
        /// </summary>
        public IMusicCommand<ProductWrapper> DownloadErrorCommand
        {
            get
            {
                return new Command<ProductWrapper>(OnDownloadErrorCommand);
            }
        }

        public IAsyncMusicCommand<ProductWrapper> RemoveDownload
        {
            get
            {
                return new AsyncCommand<ProductWrapper>(OnRemoveDownload);
            }
        }

        public IAsyncMusicCommand<ProductWrapper> RetryDownload
        {
            get
            {
                return new AsyncCommand<ProductWrapper>(OnRetryDownload);
            }
        }

        /// <summary>
        /// Each read wraps the same page loader that the collection was given in the constructor.
        /// </summary>
        public IAsyncMusicCommand<int> LoadMoreItemsCommand
        {
            get { return new AsyncCommand<int>(OnLoadMoreItemsCommand); }
        }

        private async Task OnLoadMoreItemsCommand(int page)
        {
            // Uses the artist id stored by Init; it is still null if Init has not run.
            await LoadMoreItems(_artistId, page);
        }

        /// <summary>
        /// Albums play directly; for any other key the first action takes the track offline.
        /// </summary>
        public IAsyncMusicCommand<ProductWrapper> ItemFirstCommand
        {
            get
            {
                if (_itemsToShow == AlbumItemsKey)
                {
                    return new AsyncCommand<ProductWrapper>(DoPlayAlbumCommand);
                }

                return new AsyncCommand<ProductWrapper>(OnDownloadTrackCommand);
            }
        }

        /// <summary>
        /// Checks run in this order: on-demand entitlement, then network, then the track itself.
        /// Analytics are recorded before the null check, so a tap on an empty row is still counted.
        /// </summary>
        private async Task OnDownloadTrackCommand(ProductWrapper track)
        {
            // User must pay to access this functionality
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                // if we have a network then go ahead and download
                if (DeviceDetails.IsNetworkAvailable)
                {
                    NavigationAnalyticsCollector.RegisterControl(NavigationControl.NavigatedTakeSongOffline);

                    if (track == null || track.Details == null)
                    {
                        return;
                    }

                    // A track not yet offline is marked Queing before the librarian call. That
                    // status is what lets the song status handler pick the row up afterwards. On
                    // success only IsOffline is set, and the later status changes come from
                    // librarian events.
                    if (!track.IsOffline)
                    {
                        track.DownloadStatus = DownloadStatus.Queing;
                        var result = await _librarian.AddSong(Song.FromProduct(track.Details, 0, availableOffline: false));

                        if (result.Status != AddProductOperationState.Success)
                        {
                            track.DownloadStatus = DownloadStatus.Error;
                        }
                        else
                        {
                            track.IsOffline = true;
                        }
                    }
                    else
                    {
                        // A track already offline just has its flag set again, and no librarian
                        // call is made.
                        track.IsOffline = true;
                    }
                }
                else
                {
                    // Without a network, the track's album is looked up in the library. If it is
                    // found, its artist id becomes the album's performer, and the library page is
                    // opened with the serialised track.
                    var album = _librarian.FetchAlbumDetails(track.Details.TakenFrom.Id);

                    if (album != null)
                    {
                        // Setting performers in the way the app is expecting it...
                        track.Details.TakenFrom.Performers = new[] { new Artist { Id = album.ArtistId } };
                    }

                    var json = SerialisationHelper.SerialiseToString(track.Details);
                    ShowViewModel<LibraryViewModel>(new { albumJson = json });
                }
            }
            else
            {
                // Fire upsell
                _upsellService.ShowOnDemandTakeOfflineUpsellIfApplicable();
            }
        }

        /// <summary>
        /// Albums get the download action; tracks get add-to-playlist.
        /// </summary>
        public IAsyncMusicCommand<ProductWrapper> ItemSecondCommand
        {
            get
            {
                if (_itemsToShow == AlbumItemsKey)
                {
                    return new AsyncCommand<ProductWrapper>(OnDownloadAlbumCommand);
                }
                return AddProductToPlaylistCommand;
            }
        }

        public IAsyncMusicCommand<ProductWrapper> AddProductToPlaylistCommand
        {
            get { return new AsyncCommand<ProductWrapper>(DoAddProductToPlaylist); }
        }

        /// <summary>
        /// Without unlimited on-demand, nothing plays and the play-tracks upsell is offered
        /// instead.
        /// </summary>
        private async Task DoPlayAlbumCommand(ProductWrapper productWrapper)
        {
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                await _initiatePlayback.PlayAlbum(productWrapper.Details);
            }
            else
            {
                _upsellService.ShowOnDemandPlayTracksUpsellIfApplicable();
            }
        }

        private Task DoAddProductToPlaylist(ProductWrapper result)
        {
            // The row is turned into a playlist song and handed to the inherited
            // AddSongToPlaylist, whose task is returned without awaiting.
            IPlaylistSong song = PlaylistSong.FromProduct(result.Details);

            return AddSongToPlaylist(song);
        }

        /// <summary>
        /// Same entitlement and network gating as the track download, but here a missing network
        /// shows an error dialog. The add result has three outcomes: failure marks the row Error,
        /// AlreadyAvailableOffline shows a dialog, and anything else marks the row offline.
        /// </summary>
        private async Task OnDownloadAlbumCommand(ProductWrapper album)
        {
            // User must pay to access this functionality
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                // if we have a network then go ahead and download
                if (DeviceDetails.IsNetworkAvailable)
                {
                    if (album != null && album.Details != null)
                    {
                        if (!album.IsOffline)
                        {
                            album.DownloadStatus = DownloadStatus.Queing;
                            var result = await _librarian.AddAlbum(album.Details);

                            if (result.IsFailure)
                            {
                                album.DownloadStatus = DownloadStatus.Error;
                            }
                            else if (result.Status == AddProductOperationState.AlreadyAvailableOffline)
                            {
                                MessageBoxService.ShowDialog(
                                    new MessageBoxInfo
                                    {
                                        MessageType = MessageBoxType.Error,
                                        MessageTitle = Translation.C_UnlimitedOfflineAlbumAlreadyHeading,
                                        MessageBody = new[] { Translation.C_UnlimitedOfflineAlbumAlreadyBody },
                                        PositiveButtonLabel = Translation.C_OkButton
                                    });
                            }
                            else
                            {
                                album.IsOffline = true;
                            }
                        }
                        else
                        {
                            // Already downloaded album, go to 'Your Music'
                            string json = SerialisationHelper.SerialiseToString(album.Details);
                            ShowViewModel<LibraryViewModel>(new { albumJson = json });
                        }
                    }
                }
                else
                {
                    // The short code string goes along with the no-network error so this call site
                    // can be told apart from the one in OnDownloadErrorCommand.
                    MessageBoxService.ShowGarvaToError(ErrorState.NoNetwork, "ARDVM3");
                }
            }
            else
            {
                // Fire upsell
                _upsellService.ShowOnDemandTakeOfflineUpsellIfApplicable();
            }
        }

        /// <summary>
        /// Album-category rows are deleted as albums, and every other category as a song. Only
        /// after the delete finishes is the row reset on the UI thread, so it shows as not
        /// downloaded again.
        /// </summary>
        private async Task OnRemoveDownload(ProductWrapper failedProduct)
        {
            if (failedProduct.Details.Category == Category.Album)
            {
                await _librarian.DeleteAlbum(Album.FromProduct(failedProduct.Details));
            }
            else
            {
                await _librarian.DeleteSong(Song.FromProduct(failedProduct.Details, 0, availableOffline: false));
            }

            Dispatcher.ToUi(() =>
            {
                failedProduct.DownloadStatus = DownloadStatus.None;
                failedProduct.IsOffline = false;
            });
        }

        /// <summary>
        /// Rows with no details are ignored. Track-category rows retry as songs, and every other
        /// category retries as an album. As with the first download, success sets only IsOffline
        /// and leaves status to the librarian events.
        /// </summary>
        private async Task OnRetryDownload(ProductWrapper failedProduct)
        {
            if (failedProduct != null && failedProduct.Details != null)
            {
                // The row goes back to Queing before the retry so the status handlers treat it as
                // downloading again.
                failedProduct.DownloadStatus = DownloadStatus.Queing;

                var result = failedProduct.Details.Category == Category.Track
                    ? await _librarian.RetryAddSong(Song.FromProduct(failedProduct.Details, 0, false))
                    : await _librarian.RetryAddAlbum(failedProduct.Details);

                if (result.Status != AddProductOperationState.Success)
                {
                    failedProduct.DownloadStatus = DownloadStatus.Error;
                }
                else
                {
                    failedProduct.IsOffline = true;
                }
            }
        }

        /// <summary>
        /// With a network, the dialog's title, body and analytics sub-page all derive from the
        /// failed status. Retry is on the negative button and Delete on the positive one, and
        /// StayOnCurrentPage keeps the page open after either choice.
        /// </summary>
        private void OnDownloadErrorCommand(ProductWrapper failed)
        {
            if (DeviceDetails.IsNetworkAvailable)
            {
                MessageBoxService.ShowDialog(new MessageBoxInfo
                {
                    MessageTitle = failed.DownloadStatus.ToOnDemandErrorTitle(),
                    MessageBody = new[] { failed.DownloadStatus.ToOnDemandErrorBody() },
                    NegativeButtonLabel = Translation.C_RetryButton,
                    NegativeButtonAction = async result => await RetryDownload.ExecuteAsync(failed),
                    PositiveButtonLabel = Translation.C_DeleteButton,
                    PositiveButtonAction = async result => await RemoveDownload.ExecuteAsync(failed),
                    SubPageName = failed.DownloadStatus.ToOnDemandNavigationSubPage(),
                    NegativeNavigationControl = NavigationControl.OnDemandFailureRetry,
                    PositiveNavigationControl = NavigationControl.OnDemandFailureDelete,
                    StayOnCurrentPage = true
                });
            }
            else
            {
                MessageBoxService.ShowGarvaToError(ErrorState.NoNetwork, "ARDVM1");
            }
        }

        /// <summary>
        /// Runs synchronously and returns a completed task, because navigation needs no awaiting.
        /// Rows without details do nothing and are not counted in analytics.
        /// </summary>
        private Task DoAlbumDetailNavigate(ProductWrapper product)
        {
            if (product.Details == null)
            {
                return TaskUtility.NoOperation();
            }

            NavigationAnalyticsCollector.RegisterControl(NavigationControl.TappedAlbum);

            var mvxBundle = new MvxBundle();

            // If this search is triggered from Playlist Details Page, pass selected playlist Id over to Album Detail Page
            if (TrackSearchIsInPlaylistMode == true)
            {
                mvxBundle.Data.Add(SelectedPlaylistIdParameter, SelectedPlaylistId);
            }

            mvxBundle.Data.Add("albumJson", SerialisationHelper.SerialiseToString(product.Details));
            // Passed as the string "False", since bundle values are strings; this hides the artist
            // link on a page already opened from an artist.
            mvxBundle.Data.Add("showArtistInfoLink", false.ToString());
            ShowViewModel<AlbumDetailsViewModel>(mvxBundle);

            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Rows without details are ignored before the entitlement check, so they never trigger an
        /// upsell.
        /// </summary>
        private async Task DoPlayTrackCommand(ProductWrapper productWrapper)
        {
            if (productWrapper.Details == null)
            {
                return;
            }

            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                await _initiatePlayback.Play(productWrapper.Details);
            }
            else
            {
                _upsellService.ShowOnDemandPlayTracksUpsellIfApplicable();
            }
        }

        public void Init(string itemsToShow, string artistId)
        {
            // Set through the property so the view title is updated at the same time.
            ItemsToShow = itemsToShow;
            _artistId = artistId;
        }

        public override void PauseHook()
        {
            // Unsubscribes while paused so the librarian events keep no reference to a hidden page.
            // ResumeHookAsync subscribes again.
            _librarian.DownloadSongStatusChangedEventHandler -= LibrarianOnDownloadSongStatusChangedEventHandler;
            _librarian.DownloadAlbumStatusChangedEventHandler -= LibrarianDownloadAlbumStatusChangedEventHandler;
            _librarian.DownloadAlbumProgressChangedEventHandler -= LibrarianDownloadAlbumProgressChangedEventHandler;

            // The base pause runs after the handlers are removed.
            base.PauseHook();
        }

        /// <summary>
        /// The base resume is awaited first; the handlers are attached only after it completes.
        /// </summary>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await base.ResumeHookAsync(suppressNavigation);

            _librarian.DownloadSongStatusChangedEventHandler += LibrarianOnDownloadSongStatusChangedEventHandler;
            _librarian.DownloadAlbumStatusChangedEventHandler += LibrarianDownloadAlbumStatusChangedEventHandler;
            _librarian.DownloadAlbumProgressChangedEventHandler += LibrarianDownloadAlbumProgressChangedEventHandler;

            // Rows already shown catch up with downloads that moved on while the page was hidden.
            if (ArtistItemsResults != null)
            {
                // The cast gives both branches of the conditional one array type. Albums sync
                // against downloading albums, and any other key against downloading songs.
                ArtistItemsResults.UpdateDownloadingProducts(ItemsToShow == AlbumItemsKey ? (ILibraryItem[])_librarian.GetDownloadingAlbums() : _librarian.GetDownloadingSongs());
            }

            // Load data only when resuming if existing items do not exist.
            if (ArtistItemsResults == null || ArtistItemsResults.Count == 0)
            {
                IsLoading = true;

                // With ConfigureAwait(false) the rest may run off the UI thread, which is why
                // LoadArtistItems changes the collection only inside Dispatcher.ToUi.
                await LoadArtistItems(_artistId).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Fetches the first page at offset 0: albums sorted by popularity, descending; tracks in
        /// the default order. For tracks it also reads the ids of songs in the library so that Wrap
        /// can mark those rows offline; albums pass null.
        /// </summary>
        private async Task LoadArtistItems(string id)
        {
            ListResponse<Product> itemsResponse = null;
            string[] offlinedIds = null;

            switch (ItemsToShow)
            {
                case AlbumItemsKey:
                    itemsResponse = await MusicClient.GetArtistProductsAsync(id, Category.Album, OrderBy.Popularity, SortOrder.Descending, 0, PageSize);
                    break;

                case TrackItemsKey:
                    itemsResponse = await MusicClient.GetArtistProductsAsync(id, Category.Track, OrderBy.Default, SortOrder.Descending, 0, PageSize);
                    offlinedIds = _librarian.FetchSongIds();
                    break;
            }

            // A missing total becomes 0. It is set before the UI update so that the placeholder
            // check below compares against it.
            TotalItemResults = itemsResponse.TotalResults ?? 0;

            Dispatcher.ToUi(() =>
            {
                // Replaces the whole list instead of appending. With a total of 45 and 20 rows
                // loaded, 45 > 20 adds a placeholder, giving 21 rows.
                ArtistItemsResults.ReplaceWith(itemsResponse.Result.Wrap(null, Dispatcher, offlinedIds));

                if (TotalItemResults > ArtistItemsResults.Count)
                {
                    ArtistItemsResults.Add(new LoadingArtistItemsResult(Dispatcher));
                }
            });
            // Set right after queuing the UI update, so it may be cleared before the rows appear.
            IsLoading = false;
        }

        /// <summary>
        /// Requests the slice at page * PageSize, so page 1 covers offsets 20 to 39.
        /// TotalItemResults is not refreshed here; the first load's value is kept.
        /// </summary>
        private async Task LoadMoreItems(string id, int page)
        {
            ListResponse<Product> itemsResponse = null;
            string[] offlinedIds = null;

            switch (ItemsToShow)
            {
                case AlbumItemsKey:
                    itemsResponse = await MusicClient.GetArtistProductsAsync(id, Category.Album, OrderBy.Popularity, SortOrder.Descending, page * PageSize, PageSize);
                    break;

                case TrackItemsKey:
                    itemsResponse = await MusicClient.GetArtistProductsAsync(id, Category.Track, OrderBy.Default, SortOrder.Descending, page * PageSize, PageSize);
                    offlinedIds = _librarian.FetchSongIds();
                    break;
            }

            Dispatcher.ToUi(() =>
            {
                // New rows go in first, then the old placeholder is removed, then a new one is
                // added if results remain. With a total of 45: 21 rows plus 20 gives 41; removing
                // the placeholder gives 40; 45 > 40 adds one back. On the next page, 41 plus 5
                // gives 46; removal gives 45; 45 > 45 is false, so no placeholder is added.
                ArtistItemsResults.AddRange(itemsResponse.Result.Wrap(null, Dispatcher, offlinedIds));

                ArtistItemsResults.Remove(ArtistItemsResults.First(x => x is IEndlessScrollLoadingItem));

                if (TotalItemResults > ArtistItemsResults.Count)
                {
                    ArtistItemsResults.Add(new LoadingArtistItemsResult(Dispatcher));
                }
            });
        }
    }
}
