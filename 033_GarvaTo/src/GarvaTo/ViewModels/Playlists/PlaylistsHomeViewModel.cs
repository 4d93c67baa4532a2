/*
 * Backs the playlists home screen: it exposes the playlister's collection, refreshes it on every
 * resume, and offers commands to open, delete, play or add tracks to a playlist. Each command is
 * built on first access and cached. Navigation commands put a playlist id into an MvxBundle and
 * show the next view model. Deletion takes two steps: the chosen playlist is held in a field while
 * a confirmation dialog is shown. The dialog's positive button deletes the playlist and stops
 * playback if that playlist is playing; its negative button only clears the field.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Commands;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Navigation;
using GarvaTo.Features.Player;
using GarvaTo.Features.Types;
using GarvaTo.ViewModels.Player;
using GarvaTo.ViewModels.Search;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;
using GarvaTo.Features.Errors;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Playables;

namespace GarvaTo.ViewModels.Playlists
{
    public class PlaylistsHomeViewModel : BaseViewModel
    {
        /// <summary>
        /// Injected once in the constructor and never reassigned.
        /// </summary>
        private readonly IPlaylister _playlister;
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly IMessageBoxDisplayer _messageBoxDisplayer;
        private readonly IPlayer _player;
        private readonly IMvxMessenger _messenger;

        private AsyncCommand<IPlaylist> _playPlaylistCommand;
        private IMusicCommand<IPlaylist> _deletePlaylistCommand;
        private IMusicCommand<IPlaylist> _addTracksToPlaylistCommand;
        private IMusicCommand _addTracksToNewPlaylistCommand;
        private IMusicCommand<IPlaylist> _displayPlaylistDetailsCommand;
        /// <summary>
        /// Set by StartPlaylistDeletionProcess, read by DoDeletePlaylist and reset to null by
        /// either dialog button, so it only holds a playlist while a confirmation dialog is open.
        /// </summary>
        private IPlaylist _candidateToDelete;

        protected override bool SupportsMiniPlayer
        {
            get { return true; }
        }

        public PlaylistsHomeViewModel(IPlaylister playlister, IInitiatePlayback initiatePlayback, IMessageBoxDisplayer messageBoxDisplayer, IPlayer player, IMvxMessenger messenger)
        {
            _playlister = playlister;
            _initiatePlayback = initiatePlayback;
            _messageBoxDisplayer = messageBoxDisplayer;
            _player = player;
            _messenger = messenger;
        }

        /// <summary>
        /// Returns the playlister's own collection with no copy made here, so the view binds to
        /// whatever the playlister holds after Refresh or DeletePlaylist.
        /// </summary>
        public Features.Utilities.Collections.OptimisedObservableCollection<IPlaylist> Playlists
        {
            get { return _playlister.Playlists; }
        }

        public override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Refresh runs before the base resume hook, so the list is re-requested each time the
            // screen comes back, for example after returning from the details or search screens.
            _playlister.Refresh();
            return base.ResumeHookAsync(suppressNavigation);
        }

        public IMusicCommand<IPlaylist> DisplayPlaylistDetailsCommand
        {
            get
            {
                // Each command property uses the same pattern: the ?? creates the command on first
                // read and caches it, so bindings that read the property repeatedly share one
                // instance.
                _displayPlaylistDetailsCommand = _displayPlaylistDetailsCommand ??
                                        new Command<IPlaylist>(DoDisplayPlaylistDetails);
                return _displayPlaylistDetailsCommand;
            }
        }

        public IMusicCommand<IPlaylist> DeletePlaylistCommand
        {
            get
            {
                _deletePlaylistCommand = _deletePlaylistCommand ??
                                        new Command<IPlaylist>(StartPlaylistDeletionProcess);
                return _deletePlaylistCommand;
            }
        }

        public IMusicCommand<IPlaylist> AddTracksToPlaylistCommand
        {
            get
            {
                _addTracksToPlaylistCommand = _addTracksToPlaylistCommand ??
                                        new Command<IPlaylist>(DoAddTracksToPlaylist);
                return _addTracksToPlaylistCommand;
            }
        }

        public IMusicCommand AddTracksToNewPlaylistCommand
        {
            get
            {
                _addTracksToNewPlaylistCommand = _addTracksToNewPlaylistCommand ??
                                        new Command(DoAddTracksToNewPlaylist);
                return _addTracksToNewPlaylistCommand;
            }
        }

        public IAsyncMusicCommand<IPlaylist> PlayPlaylistCommand
        {
            get
            {
                // The field is typed AsyncCommand<IPlaylist>, so the PremiumAsyncCommand stored
                // here must derive from it; the property exposes it only as IAsyncMusicCommand.
                _playPlaylistCommand = _playPlaylistCommand ??
                                       new PremiumAsyncCommand<IPlaylist>(DoPlayPlaylistCommandAsync);
                return _playPlaylistCommand;
            }
        }

        private void DoDisplayPlaylistDetails(IPlaylist playlist)
        {
            // The analytics control is registered before navigation, matching the order in every
            // handler in this class.
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.PlaylistDetailsButton);

            var bundle = new MvxBundle();
            // "PLAYLIST_ID" is the same string as AddTracksNewPlaylistViewModel.PlaylistId.
            bundle.Data.Add("PLAYLIST_ID", playlist.DatabaseId);
            ShowViewModel<PlaylistDetailsViewModel>(bundle);
        }

        private void StartPlaylistDeletionProcess(IPlaylist playlist)
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.PlaylistActionsMenuDeleteItem);

            // The candidate must be stored before the dialog opens, because the dialog's button
            // lambdas read the field rather than capturing the playlist argument.
            SavePlaylistAsDeleteCandidate(playlist);
            DisplayConfirmDeletionDialog(playlist.Name);
        }

        private void DoAddTracksToPlaylist(IPlaylist playlist)
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.AddTracksToExistingPlaylistListItem);

            var bundle = new MvxBundle();
            // An existing playlist's DatabaseId is sent under "SelectedPlaylistId" to the search
            // browse screen.
            bundle.Data.Add("SelectedPlaylistId", playlist.DatabaseId);
            ShowViewModel<SearchBrowseViewModel>(bundle);
        }

        private void DoAddTracksToNewPlaylist()
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.AddTracksToNewPlaylistListItem);

            var bundle = new MvxBundle();
            // A freshly generated GUID string goes under the same key as for an existing playlist,
            // so the search screen receives an id not taken from any current playlist.
            bundle.Data.Add("SelectedPlaylistId", Guid.NewGuid().ToString());
            ShowViewModel<SearchBrowseViewModel>(bundle);
        }

        private async Task DoPlayPlaylistCommandAsync(IPlaylist playlist)
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.Play);

            // Playback starts at the playlist's NextTrackIndex rather than at its first track.
            await _initiatePlayback.PlayPlaylist(playlist, playlist.NextTrackIndex, false);
        }

        private void SavePlaylistAsDeleteCandidate(IPlaylist playlist)
        {
            _candidateToDelete = playlist;
        }

        private void ClearPlaylistDeleteCandidate()
        {
            _candidateToDelete = null;
        }

        private void DisplayConfirmDeletionDialog(string playlistName)
        {
            // The playlist name is put into the translated body via string.Format. Neither button
            // lambda uses its result argument; positive deletes, negative only forgets the
            // candidate.
            var messageBoxInfo = new Features.Types.Dialog.MessageBoxInfo
            {
                MessageTitle = Strings.Translation.C_PremiumConfirmPlaylistDeleteTitle,
                MessageBody = new[] { string.Format(Strings.Translation.C_PremiumConfirmPlaylistDelete, playlistName) },
                PositiveButtonLabel = Strings.Translation.C_PremiumRemovePlaylistConfirm,
                PositiveButtonAction = result => { DoDeletePlaylist(); },
                NegativeButtonLabel = Strings.Translation.C_PremiumCancelButton,
                NegativeButtonAction = result => { ClearPlaylistDeleteCandidate(); }
            };
            _messageBoxDisplayer.ShowDialog(messageBoxInfo);
        }

        private void DoDeletePlaylist()
        {
            // The deletion goes through before the player check, and the check still reads
            // _candidateToDelete. For that reason the field is cleared only as the last step.
            _playlister.DeletePlaylist(_candidateToDelete);

            // The as-cast yields null when the current playable is not a user playlist, so the
            // null test short-circuits before Data is read.
            var playlistPlayable = _player.CurrentPlayable as UserPlaylistPlayable;
            if (null != playlistPlayable
                && playlistPlayable.Data.DatabaseId == _candidateToDelete.DatabaseId)
            {
                _player.Stop();
                // Stop is called first, then the mini player is told to close, so it does not stay
                // open for a playlist that no longer exists.
                _messenger.Publish(new CloseMiniPlayerMessage(this));
            }

            ClearPlaylistDeleteCandidate();
        }
    }
}
