/*
 * Shows one user playlist and lets the user play, reorder, hide, delete and add tracks, writing
 * changes back through the playlister. The playlist id arrives in the navigation bundle; loading
 * looks it up, builds a list of wrapped songs whose Position matches their index, and records the
 * ids of hidden tracks as takedowns. On resume, takedowns the user has not yet acknowledged raise
 * a dialog once, and the songs are reloaded if the stored track count has changed. Edits keep
 * Position in step with list order and set a tile-update flag when the first few positions change;
 * committing sends the ordered songs and that flag, then clears it.
 */
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Player;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Strings;
using GarvaTo.ViewModels.Search;
using GarvaTo.Navigation;

namespace GarvaTo.ViewModels.Playlists
{
    public class PlaylistDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Bundle key for the playlist id, used both to restore this view model and to open the
        /// rename screen.
        /// </summary>
        public const string PlaylistId = "PLAYLIST_ID";
        /// <summary>
        /// Number of leading positions whose change sets the tile-update flag;
        /// DecideIfTileUpdateIsNeeded widens it by the number of takedowns.
        /// </summary>
        private const int PlaylistArtworkThreshold = 5;
        private readonly IPlaylister _playlister;
        private readonly IInitiatePlayback _initiatePlayback;
        private string _playlistId;
        private AsyncCommand _playPlaylistCommand;
        private AsyncCommand<IDragableListItem> _playTrackCommand;

        private IMusicCommand _renamePlaylistCommand;
        private IMusicCommand _commitChangesCommand;
        private IMusicCommand _addTracksToPlaylistCommand;

        /// <summary>
        /// Stays set once raised and is cleared only by LoadPlaylist or after a commit.
        /// </summary>
        private bool _requiresTileUpdate;
        /// <summary>
        /// Ids of songs that are not visible, filled by FetchSongs; ResumeHookAsync reads it, so
        /// loading must come first.
        /// </summary>
        private string[] _takedowns;

        public PlaylistDetailsViewModel(IPlaylister playlister, IInitiatePlayback initiatePlayback)
        {
            _playlister = playlister;
            _initiatePlayback = initiatePlayback;
        }

        public IPlaylist Playlist { get; private set; }

        public OptimisedObservableCollection<IDragableListItem> Songs { get; set; }

        protected override bool SupportsMiniPlayer
        {
            get { return true; }
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.PlaylistDetail; }
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            // TryGetValue leaves the id null when the key is missing, which the check below turns
            // into an exception.
            parameters.Data.TryGetValue(PlaylistId, out _playlistId);

            if (string.IsNullOrEmpty(_playlistId))
            {
                throw new System.InvalidOperationException("PlaylistId parameter is empty or missing!");
            }

            LoadPlaylist();
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Written back so the view model can be rebuilt with the same playlist later.
            bundle.Data.Add(new KeyValuePair<string, string>(PlaylistId, _playlistId));
        }

        public void LoadPlaylist()
        {
            // Matches on DatabaseId; a missing playlist throws instead of showing an empty screen.
            IPlaylist playlist = _playlister.Playlists.FirstOrDefault(x => x.DatabaseId == _playlistId);
            if (playlist == null)
            {
                throw new System.InvalidOperationException("Couldn't load selected playlist!");
            }

            // A freshly loaded playlist has no pending reordering, so the flag starts cleared.
            _requiresTileUpdate = false;
            Playlist = playlist;
            RaisePropertyChanged(() => Playlist);

            FetchSongs();
        }

        private void FetchSongs()
        {
            // A new collection replaces the old one, so bindings pick it up through the property
            // change raised at the end.
            Songs = new OptimisedObservableCollection<IDragableListItem>();
            var playlistSongs = _playlister.FetchPlaylistSongs(Playlist.DatabaseId);

            _takedowns = playlistSongs.Where(s => !s.IsVisible).Select(s => s.Id).ToArray();

            var songs = playlistSongs.ToList();
            for (int i = 0; i < songs.Count; i++)
            {
                // Each song is wrapped with its list index as Position and marked visible.
                Songs.Add(DragableListItem.Create(this, songs[i], i, true));
            }

            RaisePropertyChanged(() => Songs);
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false) 
        {
            await base.ResumeHookAsync(suppressNavigation);

            // The dialog appears only when at least one current takedown is missing from the
            // acknowledged list; acknowledging them afterwards means the same set does not trigger
            // it again.
            if (_takedowns.Any(t => !Playlist.AcknowledgedTakedownsList.Contains(t)))
            {
                Logger.Debug(this, "User acknowledged takedowns '{0}' does not match latest takedowns '{1}'", Playlist.AcknowledgedTakedowns, string.Join(",", _takedowns));

                MessageBoxService.ShowDialog(new Features.Types.Dialog.MessageBoxInfo
                {
                    MessageTitle = Translation.C_PremiumPlaylistLicenseIssueTitle,
                    MessageBody = new[] {
                        Translation.C_PremiumPlaylistLicenseIssue,
                    },
                    PositiveButtonLabel = Translation.C_OkButton,
                    StayOnCurrentPage = true
                });

                _playlister.AcknowledgeTakedowns(Playlist.DatabaseId, _takedowns);
            }

            // Covers tracks added or removed elsewhere, such as from the add-tracks screen, while
            // this view was paused.
            ReloadSongsIfCountChanged();
        }

        private void ReloadSongsIfCountChanged()
        {
            if (this.Playlist != null
                && this.Songs != null
                && this.Playlist.TrackCount != this.Songs.Count)
            {
                FetchSongs();
            }
        }

        public void SetSongVisibility(int position, bool isVisible)
        {
            var song = this.Songs[position];
            // The element is replaced with a new wrapper that keeps the same song and position,
            // rather than being changed in place.
            this.Songs[position] = DragableListItem.Create(this, song.Song, song.Position, isVisible);
        }

        public void SwapSongsPosition(int positionA, int positionB)
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.PlaylistDetailsReorderTrackDrop);

            var firstTrack = Songs[positionA];
            this.Songs[positionA] = this.Songs[positionB];
            // Items swap slots, then their Position values swap too, so each slot keeps its own
            // index; swapping 1 and 3 leaves Position 1 at slot 1 and Position 3 at slot 3.
            this.Songs[positionB] = firstTrack;

            var firstTrackPosition = this.Songs[positionA].Position;
            this.Songs[positionA].Position = this.Songs[positionB].Position;
            this.Songs[positionB].Position = firstTrackPosition;

            // The lower index decides, because any change within the leading positions affects the
            // tile.
            DecideIfTileUpdateIsNeeded(System.Math.Min(positionA, positionB));
        }

        public void RefreshSongPositions()
        {
            //iterate collection and set position to the index
            for (var i = 0; i < this.Songs.Count; ++i)
            {
                if (i < PlaylistArtworkThreshold && !_requiresTileUpdate)
                {
                    // Only the first five slots are checked, and checking stops once the flag is
                    // set; a song still carrying Position 2 at slot 0 sets it.
                    _requiresTileUpdate = this.Songs[i].Position != i;
                }

                this.Songs[i].Position = i;
            }
        }

        #region Commands

        public IAsyncMusicCommand PlayPlaylistCommand
        {
            get
            {
                // Commands are created on first access and cached, so bindings always receive the
                // same instance.
                return _playPlaylistCommand = _playPlaylistCommand ?? new AsyncCommand(DoPlayPlaylistCommandAsync);
            }
        }

        public IAsyncMusicCommand<IDragableListItem> PlayTrackCommand
        {
            get
            {
                return _playTrackCommand = _playTrackCommand ?? new AsyncCommand<IDragableListItem>(DoPlayTrackCommand);
            }
        }

        public IMusicCommand RenamePlaylistCommand 
        {
            get { return _renamePlaylistCommand = _renamePlaylistCommand ?? new Command(DoRenamePlaylist); }
        }

        public IMusicCommand CommitChangesCommand 
        {
            get { return _commitChangesCommand = _commitChangesCommand ?? new Command(DoCommitChanges); }
        }

        public IMusicCommand AddTracksToPlaylistCommand
        {
            // The lambda reads Playlist when it runs, not when the command is created.
            get { return _addTracksToPlaylistCommand = _addTracksToPlaylistCommand ?? new Command(() => { DoAddTracksToPlaylist(this.Playlist); }); }
        }

        private void DoRenamePlaylist()
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.PlaylistDetailsRenamePlaylistTap);
            var parameters = new MvxBundle();
            parameters.Data.Add(new KeyValuePair<string, string>(PlaylistId, this.Playlist.DatabaseId));
            ShowViewModel<AddTracksNewPlaylistViewModel>(parameters);
        }

        private async Task DoPlayPlaylistCommandAsync()
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.PlaylistDetailsPlayButtonTap);
            // Starts from the playlist's own next-track index rather than from the top.
            await _initiatePlayback.PlayPlaylist(Playlist, Playlist.NextTrackIndex);
        }

        private async Task DoPlayTrackCommand(IDragableListItem track)
        {
            if (!track.Song.IsVisible)
            {
                Logger.Debug(this, "Cannot play unavailable track");
                return;
            }

            NavigationAnalyticsCollector.RegisterControl(NavigationControl.PlaylistDetailsTrackTap);
            // Hidden tracks before this one are subtracted, so the index counts only visible
            // tracks: a track at Position 4 with hidden tracks at 1 and 2 plays from index 2.
            var position = track.Position - Songs.Count(s => s.Position < track.Position && !s.Song.IsVisible);
            await _initiatePlayback.PlayPlaylist(Playlist, position);
        }

        public void DoDeleteTrack(int position)
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.PlaylistDetailsRemoveBtnTap);
            RemoveSongAndUpdatePositionsData(position);
            DecideIfTileUpdateIsNeeded(position);
            // Deletion is saved at once, unlike reordering, which waits for CommitChangesCommand.
            DoCommitChanges();
        }

        private void RemoveSongAndUpdatePositionsData(int position)
        {
            Songs.RemoveAt(position);
            // Only items after the removed slot shift down, so renumbering starts there.
            for (var i = position; i < Songs.Count; ++i)
            {
                this.Songs[i].Position = i;
            }
        }

        private void DecideIfTileUpdateIsNeeded(int position) 
        {
            if(this._requiresTileUpdate)
            {
                return;
            }

            // The threshold grows by the takedown count, so with 2 takedowns a change at position
            // 6 sets the flag (6 < 7); when _takedowns is null the lifted sum is null and the
            // comparison is false.
            this._requiresTileUpdate = position < PlaylistArtworkThreshold + (this._takedowns?.Length);
        }

        private void DoCommitChanges()
        {
            // Sorting by Position, not collection order, determines the saved order.
            var updatedPlaylistSongs = Songs.OrderBy(x => x.Position).Select(x => x.Song);
            _playlister.UpdatePlaylist(Playlist, updatedPlaylistSongs.ToArray(), _requiresTileUpdate);
            _requiresTileUpdate = false;

            var currentUserPlaylist = PlayerModel.CurrentPlayable as UserPlaylistPlayable;
            if (currentUserPlaylist != null && currentUserPlaylist.Data.DatabaseId == this.Playlist.DatabaseId)
            {
                // When this playlist is the one playing, the player is told its source changed so
                // it picks up the new track list.
                PlayerModel.SourceChanged();
            }
        }

        private void DoAddTracksToPlaylist(IPlaylist playlist)
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.PlaylistDetailsAddTracksTap);
            var parameters = new MvxBundle();
            // This screen reads the id under its own key, not under PlaylistId.
            parameters.Data.Add(new KeyValuePair<string, string>("SelectedPlaylistId", playlist.DatabaseId));
            ShowViewModel<SearchBrowseViewModel>(parameters);
        }

        #endregion
    }
}
