/*
 * Drives the artist page: it loads an artist's details through IArtistInformation and exposes them
 * as a like/dislike state, a biography section and album and track rows, with commands to play,
 * download, retry, remove and navigate. The artist id and name arrive through Init or a restored
 * bundle. ResumeHookAsync then attaches player and librarian event handlers, loads the artist only
 * when the id has changed or no details exist, and rebuilds the biography data source and download
 * state. PauseHook detaches the same handlers, so pause and resume must alternate or the handlers
 * would be attached twice. Download commands set the status on ProductWrapper rows, and librarian
 * events update those rows until a completed row is reset to Unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Account.Taste;
using GarvaTo.Features.Download;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Helpers;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Player;
using GarvaTo.Features.Thumbs;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Upsell;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Navigation;
using Nokia.Music.Private.Types.Radio;
using GarvaTo.Strings;
using Nokia.Music.Types;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.ArtistDetails;
using GarvaTo.ViewModels.Library;
using GarvaTo.ViewModels.Search;
using GarvaTo.Features.Cloud;
using System.Diagnostics.CodeAnalysis;

namespace GarvaTo
{
    /// <summary>
    /// Keeps the requested artist (_artistId, _artistName) apart from the artist whose details
    /// actually loaded (_loadedArtistId). Comparing the two on resume decides whether a network
    /// load is needed.
    /// </summary>
    public class ArtistDetailsViewModel : PlaylistsExtentionViewModel
    {
        /// <summary>
        /// These keys are shared by SaveStateToBundle, InitFromBundle and
        /// DisplayArtistItemsViewModel. Changing them breaks both state restore and the artist id
        /// passed to the items page.
        /// </summary>
        public const string ArtistIdParameter = "artistId";
        public const string ArtistNameParameter = "artistName";

        /// <summary>
        /// The navigation parameters of the page: the artist's id and name, under the names the
        /// page reads from its bundle (ArtistIdParameter, ArtistNameParameter).
        /// </summary>
        public sealed class NavObject
        {
            public NavObject()
            {
            }

            public NavObject(string artistId, string artistName)
            {
                this.artistId = artistId;
                this.artistName = artistName;
            }

            public string artistId { get; set; }

            public string artistName { get; set; }
        }

        private readonly IFavouritiZer _favouritizer;
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly ILibrarian _librarian;
        private readonly IOnDemandConfiguration _onDemandConfiguration;
        private readonly IMvxWebBrowserTask _webBrowser;
        private readonly IUpsellService _upsellService;
        private readonly ICurrentStoreConfiguration _config;
        private bool _artistInfoAvailable;
        private ArtistLikeState _artistLikeState;
        private bool _expandArtistBio;
        /// <summary>
        /// Set only after a successful load. While it is null, a resume with a non-null _artistId
        /// always loads.
        /// </summary>
        private string _loadedArtistId;
        private Product _selectedAlbum;
        private bool _showAlbumInformation;
        private bool _showTrackInformation;
        private ThumbState _thumbState;
        private bool _showHeart;
        private bool _showUpsellForOnDemandTracks;

#pragma warning disable 414
        /// <summary>
        /// Null means the stored setting has not yet been read from ApplicationSettings. The
        /// private properties below fill these caches lazily.
        /// </summary>
        private bool? _seenArtistLikeMessage;
        private bool? _seenArtistDislikeMessage;
#pragma warning restore 414

        private Dictionary<ArtistDetailsCategories, List<object>> _combinedDataSource;
        /// <summary>
        /// The empty-string defaults let SaveStateToBundle write a value even if Init never ran.
        /// </summary>
        private string _artistId = string.Empty;
        private bool _artistImageAvailable = true;
        private string _artistName = string.Empty;

        public ArtistDetailsViewModel(IArtistInformation artistInformation,
            IFavouritiZer favouritizer,
            IMvxWebBrowserTask webBrowser,
            IInitiatePlayback initiatePlayback,
            IOnDemandConfiguration onDemandConfiguration,
            ILibrarian librarian,
            IUpsellService upsellService,
            ICurrentStoreConfiguration config)
        {
            ArtistInformation = artistInformation;
            _favouritizer = favouritizer;
            _webBrowser = webBrowser;
            _initiatePlayback = initiatePlayback;
            // NavigationPageName is overridden below to return ArtistDetails, so the favouritizer
            // is given the artist page as its source page.
            _favouritizer.SourcePage = NavigationPageName;
            _onDemandConfiguration = onDemandConfiguration;
            ViewTitle = Translation.C_ArtistPageTitle;
            _librarian = librarian;
            _upsellService = upsellService;
            _config = config;
        }

        /// <summary>
        /// Called to registered if the kebab is enabled or not. 
        /// </summary>
        /// <value>The button enabled action.</value>
        public Func<bool> ShowKebabAction
        {
            get
            {
                // Returns a delegate instead of a value, so each call re-reads ShowKebab and picks
                // up the current configuration and upsell state.
                return () => ShowKebab;
            }
        }

        public bool ShowKebab
        {
            get 
            {
                // True when unlimited on-demand is allowed, or when the upsell service reports
                // that an on-demand upsell should be shown.
                return _config.OnDemandSettings.UnlimitedOnDemandAllowed ||
                       _upsellService.ShowUpsellForOnDemandTracks();
            }
        }

        public IAsyncMusicCommand<ProductWrapper> AlbumDetailNavigateCommand
        {
            get
            {
                // This and the other command properties build a new command around the handler on
                // every get, so two reads never return the same instance.
                return new AsyncCommand<ProductWrapper>(DoAlbumDetailNavigate);
            }
        }

        public bool ArtistImageAvailable
        {
            get
            {
                return _artistImageAvailable;
            }
            set
            {
                SetProperty(ref _artistImageAvailable, value);
            }
        }

        public bool ArtistInfoAvailable
        {
            get
            {
                return _artistInfoAvailable;
            }
            set
            {
                SetProperty(ref _artistInfoAvailable, value);
            }
        }


        public IArtistInformation ArtistInformation { get; set; }

        public ArtistLikeState ArtistLikeState
        {
            get
            {
                return _artistLikeState;
            }
            set
            {
                SetProperty(ref _artistLikeState, value);
                // Keeps ThumbState in step with each like-state change. Like maps to Up, Dislike
                // to Down, and any other state to None.
                ThumbState = ConvertToThumbState(value);
            }
        }

        public IMusicCommand DisfavouriteCommand
        {
            get
            {
                return new Command(DoDisfavouriteArtist);
            }
        }

        public IAsyncMusicCommand<ProductWrapper> DownloadAlbumCommand
        {
            get
            {
                return new PremiumAsyncCommand<ProductWrapper>(OnDownloadAlbumCommand);
            }
        }

        public IMusicCommand<ProductWrapper> DownloadErrorCommand
        {
            get
            {
                return new Command<ProductWrapper>(OnDownloadErrorCommand);
            }
        }

        public IAsyncMusicCommand<ProductWrapper> DownloadTrackCommand
        {
            get
            {
                return new PremiumAsyncCommand<ProductWrapper>(OnDownloadTrackCommand);
            }
        }
		// This is to expand the bio once the track/album list are empty 
        public bool ExpandArtistBio
        {
            get
            {
                return _expandArtistBio;
            }
            set
            {
                SetProperty(ref _expandArtistBio, value);
            }
        }

        public IMusicCommand FavouriteCommand
        {
            get
            {
                return new Command(DoFavouriteArtist);
            }
        }

        public override NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.ArtistDetails;
            }
        }
        public IAsyncMusicCommand<ProductWrapper> PlayAlbumCommand { get { return new AsyncCommand<ProductWrapper>(DoPlayAlbumCommand); } }
        public IAsyncMusicCommand PlayMixCommand
        {
            get
            {
                return new AsyncCommand(OnPlayMixCommand);
            }
        }

        public IAsyncMusicCommand<ProductWrapper> PlayTrackCommand { get { return new AsyncCommand<ProductWrapper>(DoPlayTrackCommand); } }
        public IAsyncMusicCommand<ProductWrapper> AddTrackToPlaylistCommand { get { return new AsyncCommand<ProductWrapper>(DoAddTrackToPlaylistCommand); } }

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

        public IMusicCommand ShowAllAlbums
        {
            get
            {
                return new Command(OnShowAllAlbums);
            }
        }

        public IMusicCommand ShowAllTracks
        {
            get
            {
                return new Command(OnShowAllTracks);
            }
        }

        public Product SelectedAlbum
        {
            get
            {
                return _selectedAlbum;
            }
            set
            {
                SetProperty(ref _selectedAlbum, value);
            }
        }

        public bool ShowAlbumInformation
        {
            get
            {
                return _showAlbumInformation;
            }
            set
            {
                SetProperty(ref _showAlbumInformation, value);
            }
        }

        public bool ShowTrackInformation
        {
            get
            {
                return _showTrackInformation;
            }
            set
            {
                SetProperty(ref _showTrackInformation, value);
            }
        }

        public bool ShowHeart
        {
            get
            {
                return _showHeart;
            }
            set
            {
                _showHeart = value;
                // Raises the change on every set, even with an unchanged value. The SetProperty
                // setters raise only when the value differs.
                RaisePropertyChanged("ShowHeart");
            }
        }

        private bool SeenArtistLikeMessage
        {
            get
            {
                // Reads the stored setting once and caches it. Later reads use the cached value
                // until the setter replaces it.
                if (!_seenArtistLikeMessage.HasValue)
                {
                    _seenArtistLikeMessage = ApplicationSettings.SeenArtistLikeMessage;
                }
                return _seenArtistLikeMessage.Value;
            }
            set
            {
                // Writes both the cache and the stored setting. Once set to true, the like info
                // box is not shown again.
                _seenArtistLikeMessage = value;
                ApplicationSettings.SeenArtistLikeMessage = value;
            }
        }

        private bool SeenArtistDislikeMessage
        {
            get
            {
                if (!_seenArtistDislikeMessage.HasValue)
                {
                    _seenArtistDislikeMessage = ApplicationSettings.SeenArtistDislikeMessage;
                }

                return _seenArtistDislikeMessage.Value;
            }
            set
            {
                // Mirrors the like setter: cache and stored setting change together, so the
                // dislike info box stops appearing.
                _seenArtistDislikeMessage = value;
                ApplicationSettings.SeenArtistDislikeMessage = value;
            }
        }

        public ThumbState ThumbState
        {
            get
            {
                return _thumbState;
            }
            set
            {
                SetProperty(ref _thumbState, value);
            }
        }

        public IMusicCommand WikipediaLicenseLinkCommand
        {
            get
            {
                return new Command(() => _webBrowser.ShowWebPage("http://en.wikipedia.org/wiki/Wikipedia:Text_of_Creative_Commons_Attribution-ShareAlike_3.0_Unported_License"));
            }
        }

        public IMusicCommand WikipediaLinkCommand
        {
            get
            {
                // WikipediaUrl is read when the command runs, not when it is created, so
                // ArtistDetails must be loaded by then. The URL is escaped before it is opened.
                return new Command(() => _webBrowser.ShowWebPage(Uri.EscapeUriString(ArtistInformation.ArtistDetails.WikipediaUrl)));
            }
        }

        protected override bool SupportsMiniPlayer
        {
            get
            {
                return true;
            }
        }

        public Dictionary<ArtistDetailsCategories, List<object>> CombinedDataSource
        {
            get
            {
                return _combinedDataSource;
            }
            set
            {
                // CreateCombinedDataSource always assigns a new dictionary, so SetProperty sees a
                // new reference and notifies bindings.
                SetProperty(ref _combinedDataSource, value);
            }
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Writes id and name under the same keys InitFromBundle reads, so a restored page
            // loads the same artist.
            bundle.Data.Add(new KeyValuePair<string, string>(ArtistIdParameter, _artistId));
            bundle.Data.Add(new KeyValuePair<string, string>(ArtistNameParameter, _artistName));
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            // ContainsKey is checked first because TryGetValue writes null into the out field when
            // the key is missing. The guard keeps the empty-string default instead.
            if (parameters.Data.ContainsKey(ArtistIdParameter))
            {
                parameters.Data.TryGetValue(ArtistIdParameter, out _artistId);
            }
            if (parameters.Data.ContainsKey(ArtistNameParameter))
            {
                parameters.Data.TryGetValue(ArtistNameParameter, out _artistName);
            }
        }

        public void Init(string artistId, string artistName, string selectedProductId = null)
        {
            _artistId = artistId;
            _artistName = artistName;
            // Clears any album selection left over from the previous artist shown by this
            // instance.
            SelectedAlbum = null;
        }

        public override void PauseHook()
        {
            // Unsubscribes while paused so the player and librarian events keep no reference to a
            // hidden page. ResumeHookAsync subscribes again.
            PlayerModel.PlayerDetailsChanged -= PlayerOnPlayerDetailsChanged;
            // Each -= must match the += in ResumeHookAsync. A handler left attached here would
            // keep updating rows while the page is paused.
            _librarian.DownloadSongStatusChangedEventHandler -= LibrarianOnDownloadSongStatusChangedEventHandler;
            _librarian.DownloadAlbumStatusChangedEventHandler -= LibrarianDownloadAlbumStatusChangedEventHandler;
            _librarian.DownloadAlbumProgressChangedEventHandler -= LibrarianDownloadAlbumProgressChangedEventHandler;

            base.PauseHook();
        }

		public async override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await base.ResumeHookAsync(suppressNavigation);

            PlayerModel.PlayerDetailsChanged += PlayerOnPlayerDetailsChanged;
            _librarian.DownloadSongStatusChangedEventHandler += LibrarianOnDownloadSongStatusChangedEventHandler;
            _librarian.DownloadAlbumStatusChangedEventHandler += LibrarianDownloadAlbumStatusChangedEventHandler;
            _librarian.DownloadAlbumProgressChangedEventHandler += LibrarianDownloadAlbumProgressChangedEventHandler;

            // Reloads only when the requested artist differs from the last one loaded or no
            // details exist. For example, returning to this page for the same artist after opening
            // one of its albums skips the load; only the highlight, biography and download state
            // are refreshed.
            if (_loadedArtistId != _artistId || ArtistInformation.ArtistDetails == null)
            {
                // LoadArtist clears IsLoading when it finishes, whether or not the load succeeded.
                IsLoading = true;

                await LoadArtist(_artistId, _artistName).ConfigureAwait(false);
            }

            // Applies the current player state once, because the handler attached above fires only
            // on later changes.
            if (PlayerModel.PlayerDetails != null)
            {
                PlayerOnPlayerDetailsChanged(PlayerModel.PlayerDetails);
            }

            // Rebuilt on every resume, even when no reload happened, so the biography section
            // always reflects the current details.
            CreateCombinedDataSource();
            // Pulls the librarian's in-progress albums and songs into the rows. This picks up
            // status changes raised while the handlers were detached.
            UpdateDownloadingItemsState();
        }

        private void CreateCombinedDataSource()
        {
            // The null-conditional reads let this run after a failed load; the biography and link
            // text are then null.
            var artistBio = new ArtistBio
            {
                Biography = ArtistInformation?.ArtistDetails?.Biography,
                WikipediaLicenseLinkCommand = WikipediaLicenseLinkCommand,
                WikipediaLinkCommand = WikipediaLinkCommand,
                WikipediaLinkText = ArtistInformation?.ArtistDetails?.WikipediaUrl,
            };

            var combinedDataSource = new Dictionary<ArtistDetailsCategories, List<object>>();
            // Only the Biography category is added to the dictionary.
            combinedDataSource.Add(ArtistDetailsCategories.Biography, new List<object>() { artistBio });

            CombinedDataSource = combinedDataSource;
        }

        /// <summary>
        /// Called by LoadArtist after every load attempt, before the like state and availability
        /// flags are set.
        /// </summary>
        public void SetUpAlbumTrackListsShowing()
        {
            // Both list sections are hidden, so the check below always expands the biography.
            ShowTrackInformation = false;
            ShowAlbumInformation = false;

            if (!ShowAlbumInformation || !ShowTrackInformation)
            {
                ExpandArtistBio = true;
            }
            else
            {
                ExpandArtistBio = false;
            }
        }

        private ThumbState ConvertToThumbState(ArtistLikeState artistLikeState)
        {
            switch (artistLikeState)
            {
                case ArtistLikeState.Dislike:
                    return ThumbState.Down;
                case ArtistLikeState.Like:
                    return ThumbState.Up;
                default:
                    return ThumbState.None;
            }
        }

        /// <summary>
        /// Builds a mix seeded by the loaded artist's id. seedOnly selects SeedOnly discovery,
        /// otherwise Default; OnPlayMixCommand passes the default false. Thumb200Uri falls back to
        /// a fixed absolute file URI when the artist has none.
        /// </summary>
        private Mix CreateMix(bool seedOnly = false)
        {
            return new Mix
            {
                Name = ArtistInformation.ArtistDetails.Name,
                Seeds = new SeedCollection(new[] { Seed.FromArtistId(ArtistInformation.ArtistDetails.Id) }) { Options = new PlaySessionOptions { Mode = seedOnly ? PlaySessionDiscoveryMode.SeedOnly : PlaySessionDiscoveryMode.Default}},
                Thumb200Uri = ArtistInformation.ArtistDetails.Thumb200Uri ?? new Uri("file://dummy.jpg/", UriKind.Absolute),

            };
        }

        private Task DoAlbumDetailNavigate(ProductWrapper product)
        {
            // Records the tapped control for navigation analytics before navigating.
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.ArtistDetailsViewArtistList);
            var parameters = new MvxBundle();
            // In playlist mode, the selected playlist id is forwarded in the bundle so the album
            // page receives it.
            if (TrackSearchIsInPlaylistMode)
            {
                parameters.Data.Add(new KeyValuePair<string, string>(SelectedPlaylistIdParameter, SelectedPlaylistId));
            }
            // The album travels as serialised JSON under albumJson. showArtistInfoLink carries the
            // string "False", which is what false.ToString() produces.
            parameters.Data.Add(new KeyValuePair<string, string>("albumJson", SerialisationHelper.SerialiseToString(product.Details)));
            parameters.Data.Add(new KeyValuePair<string, string>("showArtistInfoLink", false.ToString()));
            ShowViewModel<AlbumDetailsViewModel>(parameters);
            // Completes synchronously; the Task return type only fits the async command signature.
            return Task.FromResult(0);
        }

        private void DoDisfavouriteArtist()
        {
            // The favouritizer toggles the dislike and returns the new state. Assigning it here
            // also updates ThumbState.
            ArtistLikeState = _favouritizer.ToggleArtistDislike(ArtistInformation.ArtistDetails);
            // The info box appears only while the stored flag is unset and only when the toggle
            // ended in Dislike. Removing a dislike never shows it.
            if (!SeenArtistDislikeMessage && (ArtistLikeState == ArtistLikeState.Dislike))
            {
                SeenArtistDislikeMessage = true;

                MessageBoxService.ShowDialog(new MessageBoxInfo
                {
                    MessageType = MessageBoxType.DownThumbInfoBox,
                    MessageTitle = Translation.C_ArtistDislikedHeading,
                    MessageBody = new[] { Translation.C_ArtistDislikedBody },
                    SubPageName = NavigationSubPage.DownThumbInfobox,
                    PositiveButtonLabel = Translation.C_OkButton,
                    PositiveButtonAction = result => { },
                    PositiveNavigationControl = NavigationControl.InfoboxCloseButton,
                    StayOnCurrentPage = true

                });
            }
        }

        private void DoFavouriteArtist()
        {
            ArtistLikeState = _favouritizer.ToggleArtistLike(ArtistInformation.ArtistDetails);
            // Same rule as for dislikes: the box is shown once, on a toggle that ends in Like.
            if (!SeenArtistLikeMessage && ArtistLikeState == ArtistLikeState.Like)
            {
                SeenArtistLikeMessage = true;
                MessageBoxService.ShowDialog(new MessageBoxInfo
                {
                    MessageType = MessageBoxType.UpThumbInfoBox,
                    MessageTitle = Translation.C_ArtistLikedHeading,
                    MessageBody = new[] { Translation.C_ArtistLikedBody },
                    SubPageName = NavigationSubPage.UpThumbInfobox,
                    PositiveButtonLabel = Translation.C_OkButton,
                    PositiveButtonAction = result => { },
                    PositiveNavigationControl = NavigationControl.InfoboxCloseButton,
                    StayOnCurrentPage = true

                });
            }
            else
            {
                // Reached when no box is shown: the heart shows for Like and hides for every other
                // state. When the box is shown, ShowHeart keeps its previous value.
                ShowHeart = (ArtistLikeState == ArtistLikeState.Like) ? true : false;
            }
        }

        /// <summary>
        /// Matches the librarian's album by id to a row on this page and copies the progress onto
        /// it. Albums not listed here, or an empty album list, change nothing.
        /// </summary>
        private void LibrarianDownloadAlbumProgressChangedEventHandler(object sender, LibrarianProgressEventArgs<IAlbum> librarianAlbumProgressEventArgs)
        {
            IAlbum album = librarianAlbumProgressEventArgs.Item;

            if (ArtistInformation != null && ArtistInformation.Albums.AnySafe())
            {
                ProductWrapper libraryAlbum = ArtistInformation.Albums.FirstOrDefault(x => x.Details.Id == album.Id);

                // A row already Complete takes no more progress, so a late progress event cannot
                // overwrite the finished state.
                if (libraryAlbum != null && libraryAlbum.DownloadStatus != DownloadStatus.Complete)
                {
                    // Logs the row's progress and status before they are overwritten.
                    Logger.Info(this, "Download Update {0}: {1} {2}", album.Id, libraryAlbum.DownloadProgress, libraryAlbum.DownloadStatus);
                    libraryAlbum.DownloadProgress = librarianAlbumProgressEventArgs.Progress;
                }
            }
        }

        private void LibrarianDownloadAlbumStatusChangedEventHandler(object sender, LibrarianStatusEventArgs<IAlbum> librarianAlbumStatusEventArgs)
        {
            IAlbum album = librarianAlbumStatusEventArgs.Item;

            if (ArtistInformation != null && ArtistInformation.Albums.AnySafe())
            {
                ProductWrapper libraryAlbum = ArtistInformation.Albums.FirstOrDefault(x => x.Details.Id == album.Id);
                if (libraryAlbum != null && libraryAlbum.DownloadStatus != DownloadStatus.Complete)
                {
                    Logger.Info(this, "Download Update {0}: {1} {2}", album.Id, libraryAlbum.DownloadProgress, libraryAlbum.DownloadStatus);
                    // Unlike the progress handler, this also sets the status. That is what moves a
                    // row from Pending towards Complete or Failed.
                    libraryAlbum.DownloadStatus = librarianAlbumStatusEventArgs.Status;

                    if (libraryAlbum.DownloadStatus == DownloadStatus.Complete)
                    {
                        // Keeps the Complete state visible for 1.2 s before it is reset to
                        // Unknown, without blocking the calling thread.
                        Task.Delay(1200).ContinueWith(t => Dispatcher.ToUi(() =>
                            libraryAlbum.DownloadStatus = DownloadStatus.Unknown));
                    }
                }
            }
        }

        private void LibrarianOnDownloadSongStatusChangedEventHandler(object sender, LibrarianStatusEventArgs<ISong> librarianSongDownloadEventArgs)
        {
            ISong song = librarianSongDownloadEventArgs.Item;

            if (ArtistInformation != null && ArtistInformation.Tracks.AnySafe())
            {
                ProductWrapper libraryTrack = ArtistInformation.Tracks.FirstOrDefault(x => x.Details.Id == song.Id);

                // Unlike the album handlers, a track row in Unknown is also skipped. Only rows in
                // some other non-Complete status take updates, so after the delayed reset to
                // Unknown, further events for that track are ignored.
                if (libraryTrack != null && libraryTrack.DownloadStatus != DownloadStatus.Complete && libraryTrack.DownloadStatus != DownloadStatus.Unknown)
                {
                    Logger.Info(this, "Download Update {0}: {1} {2}", song.Id, song.DownloadProgress, librarianSongDownloadEventArgs.Status);
                    // Progress is read from the song item in the event, not from the event
                    // arguments.
                    libraryTrack.DownloadProgress = song.DownloadProgress;
                    libraryTrack.DownloadStatus = librarianSongDownloadEventArgs.Status;

                    if (libraryTrack.DownloadStatus == DownloadStatus.Complete)
                    {
                        // Same 1.2 s non-blocking delay as the album handler: Complete is shown
                        // briefly, then the row returns to Unknown.
                        Task.Delay(1200).ContinueWith(t => Dispatcher.ToUi(() =>
                            libraryTrack.DownloadStatus = DownloadStatus.Unknown));
                    }
                }
            }
        }

        private async Task LoadArtist(string id, string name)
        {
            // Both availability flags are cleared first and set again only after a successful
            // load. A failed load therefore leaves the biography and image hidden.
            ArtistInfoAvailable = false;
            ArtistImageAvailable = false;

            bool artistDetailsLoaded = await ArtistInformation.Load(id, name);

            SetUpAlbumTrackListsShowing();

            if (artistDetailsLoaded)
            {
                // Recorded only on success. A failed load of a new id is attempted again on the
                // next resume, because the ids still differ.
                _loadedArtistId = _artistId;
                ArtistLikeState = _favouritizer.GetArtistLikeState(ArtistInformation.ArtistDetails);
                // An artist whose Biography is null or "" gives false here, so the biography
                // counts as unavailable even though the load succeeded.
                ArtistInfoAvailable = ArtistInformation.ArtistDetails != null && !string.IsNullOrEmpty(ArtistInformation.ArtistDetails.Biography);
                ArtistImageAvailable = ArtistInformation.ArtistDetails != null&& ArtistInformation.ArtistDetails.PanoramaImageUriList.AnySafe();
            }

            IsLoading = false;
        }

        private async Task OnDownloadAlbumCommand(ProductWrapper album)
        {
            // Three gates in order: on-demand permission (otherwise an upsell), network (otherwise
            // an error dialog), and a non-null album with Details (otherwise nothing happens).
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                if (DeviceDetails.IsNetworkAvailable)
                {
                    if (album != null && album.Details != null)
                    {
                        // An album that is already offline is not added again. The library page
                        // opens with it passed as a pending album.
                        if (album.IsOffline)
                        {
                            var serialisedAlbum = SerialisationHelper.SerialiseToString(album.Details);
                            ShowViewModel<LibraryViewModel>(new { pendingAlbumJson = serialisedAlbum });
                        }
                        else
                        {
                            // The row shows Pending while AddAlbum runs; librarian status events
                            // move it on from there.
                            album.DownloadStatus = DownloadStatus.Pending;
                            var addResult = await _librarian.AddAlbum(album.Details);
                            // Three outcomes: a failure marks the row Failed, AlbumAlreadyExists
                            // shows an info box, and any other result marks the album offline.
                            if (addResult.IsFailure)
                            {
                                album.DownloadStatus = DownloadStatus.Failed;
                            }
                            else if (addResult.Status == AddProductOperationState.AlbumAlreadyExists)
                            {
                                MessageBoxService.ShowDialog(new MessageBoxInfo
                                {
                                    MessageType = MessageBoxType.InfoBox,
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
                    }
                }
                else
                {
                    MessageBoxService.ShowGarvaToError(ErrorState.NoInternetConnection, "ARDVM3");
                }
            }
            else
            {
                _upsellService.ShowOnDemandTakeOfflineUpsellIfApplicable();
            }
        }

        private void OnDownloadErrorCommand(ProductWrapper failed)
        {
            // Offers Retry on the negative button and Delete on the positive button. Title, body
            // and sub-page all derive from the row's current DownloadStatus.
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
                    NegativeNavigationControl = NavigationControl.OnDemandDownloadErrorDismissed,
                    PositiveNavigationControl = NavigationControl.OnDemandDownloadErrorDelete,
                    StayOnCurrentPage = true
                });
            }
            else
            {
                MessageBoxService.ShowGarvaToError(ErrorState.NoInternetConnection, "ARDVM1");
            }
        }

        private async Task OnDownloadTrackCommand(ProductWrapper track)
        {
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                if (DeviceDetails.IsNetworkAvailable)
                {
                    // Analytics are recorded before the null check, so a tap on a row without
                    // details is still counted.
                    NavigationAnalyticsCollector.RegisterControl(NavigationControl.LibraryTabPlayIcon);
                    if (track?.Details == null)
                    {
                        return;
                    }
                    // A track not yet offline is added to the librarian. A track already offline
                    // is handed to the library page as pending JSON instead.
                    if (!track.IsOffline)
                    {
                        track.DownloadStatus = DownloadStatus.Pending;
                        var addResult = await _librarian.AddSong(Song.FromProduct(track.Details));
                        // Any status other than Success counts as a failure here. The album path
                        // handles AlbumAlreadyExists separately.
                        if (addResult.Status != AddProductOperationState.Success)
                        {
                            track.DownloadStatus = DownloadStatus.Failed;
                        }
                        else
                        {
                            track.IsOffline = true;
                        }
                    }
                    else
                    {
                        track.IsOffline = true;
                        var serialisedTrack = SerialisationHelper.SerialiseToString(track.Details);
                        ShowViewModel<LibraryViewModel>(new { pendingSongJson = serialisedTrack });
                    }
                }
                else
                {
                    // Without a network, the track's source album is looked up in the local
                    // librarian. Its stored artist id then becomes the performer before the track
                    // is serialised for the library page.
                    IAlbum album = _librarian.FetchAlbumDetails(track.Details.TakenFrom.Id);

                    // this should not happen basically because album must be locally present...
                    if (album != null)
                    {
                        track.Details.TakenFrom.Performers = new Artist[] {
                                new Artist {Id = album.ArtistId }
                            };
                    }
                    var serialisedTrack = SerialisationHelper.SerialiseToString(track.Details);
                    ShowViewModel<LibraryViewModel>(new { pendingSongJson = serialisedTrack });
                }
            }
            else
            {
                _upsellService.ShowOnDemandTakeOfflineUpsellIfApplicable();
            }
        }

        private async Task OnPlayMixCommand()
        {
            // When the store allows seed-only artist mixes, PlayArtist is called with true.
            // Otherwise a Default-mode mix is built, and Close(this) is handed to PlayMix as a
            // callback.
            if (_config.IsSeedOnlyArtistMixAllowed)
            {
                await _initiatePlayback.PlayArtist(ArtistInformation.ArtistDetails, true);
            }
            else
            {
                await _initiatePlayback.PlayMix(CreateMix(), () => Close(this));
            }
        }

        private async Task OnRemoveDownload(ProductWrapper failedProduct)
        {
            // Any category other than Album is removed as a song.
            if (failedProduct.Details.Category == Category.Album)
            {
                await _librarian.DeleteAlbum(Album.FromProduct(failedProduct.Details));
            }
            else
            {
                await _librarian.DeleteSong(Song.FromProduct(failedProduct.Details));
            }

            // Marshals the reset to the UI thread, since these bound properties change after
            // awaited librarian calls. The reset clears the row back to not offline.
            Dispatcher.ToUi(() =>
                {
                    failedProduct.DownloadStatus = DownloadStatus.Unknown;
                    failedProduct.IsOffline = false;
                });
        }

        private async Task OnRetryDownload(ProductWrapper failedProduct)
        {
            // A row without Details is ignored. The row shows Pending while the retry runs.
            if (failedProduct?.Details != null)
            {
                failedProduct.DownloadStatus = DownloadStatus.Pending;
                // Only Track rows retry as songs; every other category retries as an album. This
                // is the reverse test of OnRemoveDownload.
                var addResult = failedProduct.Details.Category == Category.Track
                    ? await _librarian.RetryAddSong(Song.FromProduct(failedProduct.Details))
                    : await _librarian.RetryAddAlbum(failedProduct.Details);
                if (addResult.Status != AddProductOperationState.Success)
                {
                    failedProduct.DownloadStatus = DownloadStatus.Failed;
                }
                else
                {
                    failedProduct.IsOffline = true;
                }
            }
        }

        private void OnShowAllAlbums()
        {
            DisplayArtistItemsViewModel("album");
        }

        private void OnShowAllTracks()
        {
            DisplayArtistItemsViewModel("track");
        }

        /// <summary>
        /// Opens the artist items page. It passes "album" or "track" under itemsToShow and the
        /// current artist id, plus the playlist id in playlist mode.
        /// </summary>
        private void DisplayArtistItemsViewModel(string itemsToShow)
        {
            MvxBundle parameters = new MvxBundle();
            if (TrackSearchIsInPlaylistMode)
            {
                parameters.Data.Add(new KeyValuePair<string, string>(SelectedPlaylistIdParameter, SelectedPlaylistId));
            }
            parameters.Data.Add(new KeyValuePair<string, string>("itemsToShow", itemsToShow));
            parameters.Data.Add(new KeyValuePair<string, string>(ArtistIdParameter, _artistId));
            ShowViewModel<ArtistItemsViewModel>(parameters);
        }

        private void PlayerOnPlayerDetailsChanged(Features.Player.IPlayerDetails playerDetails)
        {
            //Checks to see if an album is playing to display highlight correctly
            if (PlayerModel.CurrentPlayable is Features.Playables.OnDemandPlayable && 
                playerDetails.IsStreaming)
            {

                ArtistInformation.Tracks.HighlightPlayingItem(playerDetails.SongId);
                ArtistInformation.Albums.HighlightPlayingItem(playerDetails.AlbumId);
            }
        }

        private void UpdateDownloadingItemsState()
        {
            if (ArtistInformation != null)
            {
                // Marks rows for albums and songs the librarian reports as still downloading. This
                // skips when no ArtistInformation is set.
                ArtistInformation.Albums.UpdateDownloadingProducts(_librarian.GetDownloadingAlbums());
                ArtistInformation.Tracks.UpdateDownloadingProducts(_librarian.GetDownloadingSongs());
            }
        }

        private async Task DoPlayTrackCommand(ProductWrapper productWrapper)
        {
            // Plays only with unlimited on-demand allowed; otherwise the play-tracks upsell is
            // offered instead.
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                await _initiatePlayback.Play(productWrapper.Details);
            }
            else
            {
                _upsellService.ShowOnDemandPlayTracksUpsellIfApplicable();
            }
        }

        private async Task DoAddTrackToPlaylistCommand(ProductWrapper productWrapper)
        {
            // Converts the product to a PlaylistSong and adds it. Unlike the play commands, there
            // is no on-demand check here.
            var playlistSong = PlaylistSong.FromProduct(productWrapper.Details);
            await AddSongToPlaylist(playlistSong);
        }
        
        private async Task DoPlayAlbumCommand(ProductWrapper productWrapper)
        {
            // Same gate as DoPlayTrackCommand, and the same play-tracks upsell when on-demand is
            // not allowed.
            if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
            {
                await _initiatePlayback.PlayAlbum(productWrapper.Details);
            }
            else
            {
                _upsellService.ShowOnDemandPlayTracksUpsellIfApplicable();
            }
        }
    }
}
