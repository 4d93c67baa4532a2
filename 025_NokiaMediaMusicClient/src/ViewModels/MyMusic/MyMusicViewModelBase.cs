/*
 * Shared base for the My Music library pages: it builds the play, navigate and delete commands and
 * keeps the page in step with the media library, while derived pages supply data loading and
 * playback. On arrival at a page it runs RefreshDataAndVerify and then subscribes to library
 * change events, and it unsubscribes when the page is left. A library change is first offered to
 * the derived page's song, album, artist and genre deletion hooks. If the hooks do not absorb it,
 * the data is reloaded, and the page navigates back or to the main page when its content is gone.
 * Completed downloads from the injected processor trigger a library refresh.
 */
namespace Nokia.Media.MusicClient.ViewModels.MyMusic
{
    using System.Windows;
    using System.Windows.Input;
    using Microsoft.Phone;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Models;
    using Nokia.Media.MusicClient.Models;
    using Nokia.Media.MusicClient.Models.InitiatePlayback;
    using Nokia.Media.MusicClient.Models.Library;
    using Nokia.Media.MusicClient.Models.Navigation;
    using Nokia.Media.MusicClient.Models.PlayHistory;
    using Nokia.Media.MusicClient.Models.Radio.Player;
    using Nokia.Media.MusicClient.Translations;
    using Nokia.Utilities;
    using Nokia.Utilities.Logging;
    using Nokia.Utilities.Phone.Application;
    using Nokia.Utilities.Phone.Input;
    using Nokia.Utilities.Phone.Navigation;

    public abstract class MyMusicViewModelBase : MusicViewModelBase
    {
        /// <summary>
        /// Download processor whose completion event triggers a library refresh; kept so the
        /// property getter can return it.
        /// </summary>
        private Nokia.Media.MusicClient.Models.DownloadWorkflow.IProcessor _zuneProcessor;

        protected MyMusicViewModelBase()
        {
            this.PlaySongCommand = new DelegateCommand<Nokia.Media.MusicClient.Models.Library.ISong>(this.OnPlaySongCommand);
            this.PlaySongCollectionCommand = new DelegateCommand(this.OnPlaySongCollectionCommand);
            this.ArtistNavigateCommand = new DelegateCommand<Nokia.Media.MusicClient.Models.Library.IArtist>(this.OnArtistNavigateCommand);
            this.AlbumNavigateCommand = new DelegateCommand<Nokia.Media.MusicClient.Models.Library.IAlbum>(this.OnAlbumNavigateCommand);
            this.GenreNavigateCommand = new DelegateCommand<Nokia.Media.MusicClient.Models.Library.IGenre>(this.OnGenreNavigateCommand);
            this.DeleteSongCommand = new DelegateCommand<Nokia.Media.MusicClient.Models.Library.ISong>(this.OnDeleteSongCommand);
        }

        [Inject]
        public IApplicationSettings ApplicationSettings { protected get; set; }

        [Inject]
        public IInitiatePlaybackModel InitiatePlaybackModel { get; set; }

        public ICommand AlbumNavigateCommand { get; private set; }

        public ICommand ArtistNavigateCommand { get; private set; }

        public bool CanDelete
        {
            get { return true; }
        }

        [Inject]
        public IMediaLibrary MediaLibrary { get; set; }

        [Inject]
        public IMediaNavigation MediaNavigation { get; set; }

        [Inject]
        public IPlayHistoryModel PlayHistory { get; set; }

        [Inject]
        public IPlayerModel PlayerModel { get; set; }

        [Inject]
        public IRestoreModel RestoreModel { get; set; }

        public ICommand DeleteSongCommand { get; private set; }

        public ICommand GenreNavigateCommand { get; private set; }

        [Inject]
        public Nokia.Media.MusicClient.Models.DownloadWorkflow.IProcessor ZuneProcessor
        {
            get
            {
                return this._zuneProcessor;
            }

            // The completion handler is attached whenever a non-null processor is injected; a null
            // value only clears the field.
            set
            {
                this._zuneProcessor = value;
                if (this._zuneProcessor != null)
                {
                    this._zuneProcessor.ProcessComplete += this.ZuneProcessorProcessComplete;
                }
            }
        }

        public ICommand PlaySongCollectionCommand { get; private set; }

        public ICommand PlaySongCommand { get; private set; }

        protected override void NavigatedFromHook()
        {
            base.NavigatedFromHook();

            if (this.MediaLibrary != null)
            {
                // Unsubscribing here pairs with the subscription in NavigatedToHook, so repeated
                // visits do not stack handlers and a page that has been left stops reacting to
                // library changes.
                this.MediaLibrary.LibraryChanged -= this.OnLibraryChanged;
            }
        }

        protected override void NavigatedToHook()
        {
            base.NavigatedToHook();

            // Validation runs without navigation on arrival, so a failed lookup still ends in
            // OnViewValidationPassed rather than leaving the page.
            this.PerformViewValidation();

            this.MediaLibrary.LibraryChanged += this.OnLibraryChanged;
        }

        /// <summary>
        /// Deletion hooks return true when the page updated itself for the change; the default
        /// false makes OnLibraryChanged reload and re-validate the view.
        /// </summary>
        protected virtual bool OnAlbumDeleted(ISong song)
        {
            return false;
        }

        protected virtual bool OnArtistDeleted(ISong song)
        {
            return false;
        }

        protected virtual bool OnGenreDeleted(ISong song)
        {
            return false;
        }

        protected virtual void OnSongAdded()
        {
        }

        protected virtual bool OnSongDeleted(ISong song)
        {
            return false;
        }

        protected abstract void OnPlaySongCollectionCommand();

        protected abstract void OnPlaySongCommand(ISong song);

        protected abstract bool RefreshDataAndVerify();

        /// <summary>
        /// An empty property name tells bindings that all properties may have changed; pages can
        /// override this to react differently.
        /// </summary>
        protected virtual void OnViewValidationPassed()
        {
            this.RaisePropertyChanged(string.Empty);
        }

        private void OnAlbumNavigateCommand(IAlbum album)
        {
            this.MediaNavigation.NavigateTo(album);
        }

        private void OnArtistNavigateCommand(IArtist artist)
        {
            this.MediaNavigation.NavigateTo(artist);
        }

        private void OnDeleteSongCommand(ISong song)
        {
            // The playing song counts as the one being deleted only during local-content playback
            // and only when its name, artist name and album name all match; a song with no artist
            // is compared using an empty artist name. Example: deleting an artistless song while
            // the player holds that title with an empty artist and the same album stops playback.
            bool stopOnDeletion =
                this.PlayerModel.RadioType == Nokia.Service.Media.Types.Radio.MusicSourceType.LocalContent &&
                this.PlayerModel.ActiveSong != null && this.PlayerModel.ActiveSong.Name == song.Name &&
                this.PlayerModel.ActiveSong.ArtistName == (song.Artist != null ? song.Artist.Name : string.Empty) &&
                this.PlayerModel.ActiveSong.AlbumName == song.Album.Name;

            if (stopOnDeletion)
            {
                Logger.Warning(this, "User is deleting currently playing track - stopping and clearing playback");
                // Saved playback state is cleared and the station deactivated before the library
                // deletion runs.
                this.RestoreModel.Clear();
                this.PlayerModel.DeactivateRadioStation();
            }

            var localSong = song as Song;
            var deleted = this.MediaLibrary.DeleteFromLibrary(localSong);

            // Only a successful deletion of the playing song sends the user home; otherwise every
            // binding is refreshed so the page reflects the deletion.
            if (deleted && stopOnDeletion)
            {
                this.NavigateToHome();
                return;
            }

            this.RaisePropertyChanged(string.Empty);
        }

        private void OnGenreNavigateCommand(IGenre genre)
        {
            this.MediaNavigation.NavigateTo(genre);
        }

        private void OnLibraryChanged(object sender, MediaLibraryEventArgs args)
        {
            // ChangeKind is a flag set, so one event can carry several kinds and each matching
            // hook runs in turn.
            if (args.ChangeKind.HasFlag(MediaLibraryChangeKind.SongAdded))
            {
                this.OnSongAdded();
            }

            // Each later matching hook overwrites this result, so with several deletion flags the
            // last hook's answer decides whether the view is re-validated. Example: with
            // SongDeleted and AlbumDeleted both set, OnSongDeleted returning true but
            // OnAlbumDeleted returning false leads to re-validation.
            bool hasBeenHandled = false;
            if (args.ChangeKind.HasFlag(MediaLibraryChangeKind.SongDeleted))
            {
                hasBeenHandled = this.OnSongDeleted(args.Song);
            }

            if (args.ChangeKind.HasFlag(MediaLibraryChangeKind.AlbumDeleted))
            {
                hasBeenHandled = this.OnAlbumDeleted(args.Song);
            }

            if (args.ChangeKind.HasFlag(MediaLibraryChangeKind.ArtistDeleted))
            {
                hasBeenHandled = this.OnArtistDeleted(args.Song);
            }

            if (args.ChangeKind.HasFlag(MediaLibraryChangeKind.GenreDeleted))
            {
                hasBeenHandled = this.OnGenreDeleted(args.Song);
            }

            if (!hasBeenHandled)
            {
                Logger.Info(this, "Could not handle MediaLibrary change of type {0}", args.ChangeKind);
                // Unlike on arrival, re-validation here may navigate: if the data is gone, the
                // page goes back, or replaces itself with the main page when there is no back
                // entry.
                this.PerformViewValidation(true);
            }
        }

        private void PerformViewValidation(bool tryNavigation = false)
        {
            if (!this.RefreshDataAndVerify())
            {
                if (tryNavigation)
                {
                    if (this.Navigation.CanGoBack)
                    {
                        this.Navigation.GoBack(false);
                    }
                    else
                    {
                        this.Navigation.NavigateToAndReplace("/Pages/Main/MainPage.xaml");
                    }

                    return;
                }
            }

            this.OnViewValidationPassed();
        }

        private void ZuneProcessorProcessComplete(Nokia.Media.MusicClient.Models.DownloadWorkflow.IDownload download)
        {
            // Each finished download refreshes the library; the download itself is not inspected.
            this.MediaLibrary.Refresh();
        }
    }
}
