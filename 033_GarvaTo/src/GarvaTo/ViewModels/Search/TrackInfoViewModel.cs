/*
 * Backs a screen showing one track, passed in as JSON, with commands to play it, save it to the
 * cloud collection, or open the library. Init must run first. It parses the JSON into Track and
 * sets the song the other members use. That song is the existing library entry when a song with
 * the same Id is in the library, otherwise a new song built from the track. Saving goes through
 * the cloud manager. A full collection gets a limit dialog, other failures an error, and success a
 * toast whose tap opens the library.
 */
namespace GarvaTo.ViewModels.Search
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Commands;
    using Features;
    using Features.Cloud;
    using Features.Download;
    using Features.Errors;
    using Features.Library;
    using Features.Library.Types;
    using Features.Notifications;
    using Features.Types.Dialog;
    using Features.UserHistory.Schema;
    using Features.Utilities.Logging;
    using Library;
    using Navigation;
    using Newtonsoft.Json.Linq;
    using Nokia.Music.Types;
    using GarvaTo.Navigation;

    public class TrackInfoViewModel : BaseViewModel
    {
        private readonly ICloudManager _cloudManager;
        private readonly INotifications _notifications;
        private readonly ILibraryViewDefaultTab _viewDefaultTab;
        private readonly IMessageBoxDisplayer _messageBoxDisplayer;
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly ILibrary _library;
        /// <summary>
        /// Set only in Init; the members that read it do no null check, so they rely on Init having
        /// run.
        /// </summary>
        private ISong _songGlobal;
        private Product _track;

        public TrackInfoViewModel(ICloudManager cloudManager, INotifications notifications, ILibraryViewDefaultTab viewDefaultTab, IMessageBoxDisplayer messageBoxDisplayer, ILibrary library, IInitiatePlayback initiatePlayback)
        {
            _cloudManager = cloudManager;
            _notifications = notifications;
            _viewDefaultTab = viewDefaultTab;
            _messageBoxDisplayer = messageBoxDisplayer;
            _library = library;
            _initiatePlayback = initiatePlayback;
        }

        public Product Track
        {
            get { return _track; }
            set { SetProperty(ref _track, value); }
        }

        public ICloudManager CloudManager
        {
            get { return _cloudManager; }
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.TRACK_INFO; }
        }

        public IAsyncMusicCommand AddTrackToCollectionCommand
        {
            // Each read of this property builds a new command object.
            get { return new AsyncCommand(AddTrackToCollection); }
        }

        public IAsyncMusicCommand PlaySongCommand
        {
            get { return new AsyncCommand(DoPlaySong); }
        }

        public IMusicCommand ShowLibraryCommand
        {
            get { return new Command(ShowLibrary); }
        }

        public bool CanAddToCollection
        {
            // Scans the library's songs by Id on every read, so it reflects the library at that
            // moment; Track must already be set.
            get { return !_library.Songs.Any(s => s.Id == Track.Id); }
        }

        public ISong SongGlobal
        {
            get { return _songGlobal; }
        }

        public bool CheckCompleteStatus
        {
            // Compares status names as text: true when the name of the song's download status
            // contains the name of DownloadStatus.Complete.
            get { return SongGlobal.DownloadStatus.ToString().Contains(DownloadStatus.Complete.ToString()) ? true : false; }
        }

        public bool CheckDownloadProgress
        {
            // Same text comparison as CheckCompleteStatus, against the name of
            // DownloadStatus.InProgress.
            get { return SongGlobal.DownloadStatus.ToString().Contains(DownloadStatus.InProgress.ToString()) ? true : false; }
        }

        private void ShowLibrary()
        {
            // The tab is set before navigating so the library opens on this view model's tab.
            _viewDefaultTab.DefaultTab = typeof(LibraryViewModel);
            ShowViewModel<LibraryViewModel>();
        }

        private async Task AddTrackToCollection()
        {
            if (!CanAddToCollection)
            {
                Logger.Debug(this, "Track already exists in library");
                return;
            }

            // A tap while the cloud manager is busy is dropped, not queued.
            if (CloudManager.IsBusy)
            {
                return;
            }

            CloudResult result = await CloudManager.AddSong(_songGlobal);

            if (result.IsFailure)
            {
                // Full gets a fixed limit dialog; any other failure goes to the generic error
                // display with a prefixed code, e.g. ErrorCode 5 gives "PMVM_5".
                switch (result.Status)
                {
                    case CloudStatus.Full:
                        _messageBoxDisplayer.ShowDialog(new MessageBoxInfo("_Limit Reached", "_You have reached your limit", NavigationSubPage.Unknown) { PositiveButtonLabel = "OK" });
                        break;
                    default:
                        _messageBoxDisplayer.ShowGarvaToError(result.ErrorState, "PMVM_" + result.ErrorCode);
                        break;
                }
            }
            else
            {
                // Raised so bindings re-evaluate it against the library after the add.
                RaisePropertyChanged(() => CanAddToCollection);
                _notifications.ShowNotification(NotificationType.TrackSaved, OnTrackSavedNotificationTapped, SetTitleForTakeOfflineToast);
                RaisePropertyChanged(() => SongGlobal);
            }
        }

        /// <summary>
        /// Gets the title of the notice shown once the track is saved to the collection.
        /// </summary>
        private string SetTitleForTakeOfflineToast
        {
            get { return Strings.Translation.C_SavedToCollectionNotice; }
        }

        private void OnTrackSavedNotificationTapped()
        {
            // The tap is recorded for analytics before navigating.
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.VIEW_MY_COLLECTION);
            ShowLibrary();
        }

        private async Task DoPlaySong()
        {
            // Plays the same song object chosen in Init, which may be the new song marked
            // unavailable.
            await _initiatePlayback.Play(SongGlobal);
        }

        public NavigationPage ParentNavigationPageName { get; private set; }

        public void Init(string track, NavigationPage parentNavigationPageName)
        {
            Track = Product.FromJTokenPrivate(JToken.Parse(track), null);
            if (CanAddToCollection)
            {
                // This instance is replaced at once by the song built from the track on the next
                // line.
                _songGlobal = new Song();
                _songGlobal = Song.FromProduct(Track);
                // A song built from the track starts out marked not available.
                _songGlobal.IsAvailable = false;
            }
            else
            {
                // CanAddToCollection being false means a song with this Id exists, so First finds
                // it and the library's own instance, with its download status, is used.
                _songGlobal = _library.Songs.First(s => s.Id == Track.Id);
            }

            RaisePropertyChanged(() => CheckCompleteStatus);
            RaisePropertyChanged(() => CanAddToCollection);
            // Set last, after the property notifications.
            ParentNavigationPageName = parentNavigationPageName;
        }
    }
}
