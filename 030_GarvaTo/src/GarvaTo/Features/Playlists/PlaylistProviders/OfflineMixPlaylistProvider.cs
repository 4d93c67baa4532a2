using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Offline.Types;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.Player;
using GarvaTo.Features.RadioData;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;
using GarvaTo.Features.Utilities;
using Nokia.Music.Private.Types.PrivatePartials;

namespace GarvaTo.Features.Playlists.PlaylistProviders
{
    /// <summary>
    /// Plays a downloaded mix from local files; it only moves forward and wraps to the first track
    /// after the last.
    /// </summary>
    public class OfflineMixPlaylistProvider: InitialisableLockBase, IPlaylistProvider
    {
        private readonly IFileOperations _fileOperations;
        private readonly IMusicDataContext _musicDataContext;
        private readonly IOfflinePath _offlinePath;
        private Mix _mix;
        private OfflineMixData _offlineMix;
        private IList<OfflineTrackData> _trackList;

        public event EventHandler<EventArgs> PlaylistUpdated;

        public OfflineMixPlaylistProvider(IDispatcher dispatcher, IMusicDataContext musicDataContext, 
            IFileOperations fileOperations, IOfflinePath offlinePath)
            : base(dispatcher)
        {
            _musicDataContext = musicDataContext;
            _fileOperations = fileOperations;
            _offlinePath = offlinePath;
        }

        public void SetPlayable(RadioPlayable playable)
        {
            _mix = playable.ToMix();
        }

        public ErrorState ErrorState { get; private set; }
        public bool HasNext { get { return true; } }
        public bool AutoPlayTrack { get { return HasNext; } }
        public bool HasPrevious { get { return false; } }
        public bool IsRestoring { get; set; }
        public bool IsSkipRestricted { get { return true; } }
        public bool IsStreamingPlaylist { get { return false; } }
        public string Name { get { return _offlineMix == null ? string.Empty : _offlineMix.Name; } }
        public bool IsPreReleaseContent { get { return false; } }

        public SeedCollection Seeds
        {
            get
            {
                if (_offlineMix == null)
                {
                    return new SeedCollection();
                }

                return _offlineMix.IsSeeded ? SeedCollection.Parse(_offlineMix.ServiceId) : new SeedCollection(Seed.FromMixId(_offlineMix.ServiceId));
            }
        }

        public string SessionId { get { return _offlineMix == null ? string.Empty : _offlineMix.SessionId; } }
        public async Task<IPlaylistItem> FetchNextAsync()
        {
            return await FetchNextInternalAsync();
        }

        public async Task<IPlaylistItem> NextAsync()
        {
            // The second fetch does not advance the index, so it only peeks at the following track
            // for its artwork.
            IPlaylistItem item = await FetchNextInternalAsync(true);
            IPlaylistItem nextItem = await FetchNextInternalAsync();

            if (item != null && nextItem != null)
            {
                item.NextArtwork = nextItem.Artwork;
            }

            try
            {
                // A failure to save the resume position is logged and ignored so playback can
                // still continue.
                _musicDataContext.UpdateOfflineMixNextTrackIndex(_mix, _offlineMix.NextTrackIndex);
            }
            catch (Exception ex)
            {
                Logger.Error(this, "{0} {1}", ex.Message, ex.StackTrace);
            }

            return item;
        }

        /// <summary>
        /// Requires a successful InitialiseCore, since the mix data and a non-empty track list are
        /// read without null checks.
        /// </summary>
        private async Task<IPlaylistItem> FetchNextInternalAsync(bool increment = false)
        {
            // Wraps around: with 5 tracks, index 5 goes back to 0.
            if (_offlineMix.NextTrackIndex >= _trackList.Count)
            {
                _offlineMix.NextTrackIndex = 0;
            }

            OfflineTrackData track = _trackList[_offlineMix.NextTrackIndex];
            Logger.Info(this, "Next track is: Artist name:{0}, Track name: {1}", track.ArtistName, track.TrackName);
            string trackPath = _offlinePath.CreateTrackPath(track.ServiceId).Path;

            // The index moves past this track before the file check, so a missing file is skipped
            // instead of retried.
            if (increment)
            {
                ++_offlineMix.NextTrackIndex;
            }

            // Check if the track exists, could have been deleted, if so try the next available track
            if (!await _fileOperations.ExistsAsync(trackPath))
            {
                // Each missing file costs one recursive call; if none of the files exist this
                // never ends.
                return await FetchNextInternalAsync(true);
            }

            return new OfflinePlaylistItem(track, new Uri(trackPath, UriKind.Relative),
                new Uri(_offlinePath.CreateArtworkPath(track.ServiceId).Path, UriKind.Relative));
        }

        public Task<IPlaylistItem> PreviousAsync()
        {
            throw new NotSupportedException("PreviousAsync");
        }

        public Task RefreshAsync(bool forceRefresh = false, bool newSession = false)
        {
            return TaskUtility.NoOperation();
        }

        public void Reset()
        {
            throw new NotSupportedException("Reset");
        }

        public bool HandleError(ErrorState error)
        {
            return false;
        }

        protected override async Task<bool> InitialiseCore()
        {
            // Clears leftover temporary playback files before the mix is loaded.
            await _fileOperations.CleanDirectoryAsync(_fileOperations.CreateFullNativePath("TempTrackPlayback/", false));

            _offlineMix = _musicDataContext.FetchOfflineMixData(_mix);
            _trackList = _musicDataContext.FetchTracksForOfflineMix(_mix);

            // A null or empty track list marks the provider unavailable and records an error for
            // the player.
            bool available = _trackList != null && _trackList.Count > 0;

            if (!available)
            {
                ErrorState = ErrorState.UnexpectedPlayerIssue;
            }

            return available;
        }

        public Task<IList<IPlaylistItem>> PeekAsync(int peekSize)
        {
            return Task.FromResult<IList<IPlaylistItem>>(null);
        }

        public UserEventPlayType PlayType
        {
            get { return UserEventPlayType.Default; }
        }

        public void SetRestoredItem(IPlaylistItem item)
        {
        }

        public void SourceChanged()
        {
        }

        private void RaisePlaylistUpdated()
        {
            if (PlaylistUpdated != null)
            {
                PlaylistUpdated(this, new EventArgs());
            }
        }
    }
}
