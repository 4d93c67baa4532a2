/*
 * Plays a downloaded mix from local files. The base class's initialisation runs InitialiseCore,
 * which loads the mix metadata and track list. That must happen before Name, Seeds, SessionId or
 * NextAsync are used, because they read those fields. NextAsync loops through the track list by
 * the stored next index, decrypts the chosen track into a temporary playback file, builds an item
 * pointing at it, then advances and persists the index. Going back, resetting, reading the current
 * item and Id are unsupported, and peeking yields null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Offline;
using Nokia.Music.Features.Offline.Types;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.RadioData;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Playlists.PlaylistProviders
{
    class OfflineMixPlaylistProvider : InitialisableLockBase, IPlaylistProvider
    {
        private readonly IFileOperations _fileOperations;
        private readonly Mix _mix;
        private readonly IMusicDataContext _musicDataContext;
        private readonly IOfflinePath _offlinePath;
        private readonly IOfflineTrackEncryptor _offlineTrackEncryptor;
        /// <summary>
        /// Null until InitialiseCore runs; its NextTrackIndex is mutated in memory and mirrored to
        /// the data context.
        /// </summary>
        private OfflineMixData _offlineMix;
        private IList<OfflineTrackData> _trackList;

        public OfflineMixPlaylistProvider(Mix mix, IDispatcher dispatcher, IMusicDataContext musicDataContext, 
            IFileOperations fileOperations, IOfflineTrackEncryptor offlineTrackEncryptor, IOfflinePath offlinePath) : base(dispatcher)
        {
            _mix = mix;
            _musicDataContext = musicDataContext;
            _fileOperations = fileOperations;
            _offlineTrackEncryptor = offlineTrackEncryptor;
            _offlinePath = offlinePath;
        }

        public bool CanRepeat
        {
            get { return false; }
        }

        public bool CanShuffle
        {
            get { return false; }
        }

        public ErrorState ErrorState { get; private set; }

        public bool HasNext
        {
            // Always true because NextAsync wraps to the first track instead of ending.
            get { return true; }
        }

        public bool HasPrevious
        {
            get { return false; }
        }

        public int Id
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsRepeating { get; set; }

        public bool IsShuffled { get; set; }

        public bool IsSkipRestricted
        {
            get { return true; }
        }

        public bool IsStreamingPlaylist
        {
            get { return false; }
        }

        public string Name
        {
            get { return _offlineMix.Name; }
        }

        public SeedCollection Seeds
        {
            get
            {
                // For seeded mixes ServiceId holds a seed collection string to parse; otherwise
                // ServiceId is a mix id wrapped as a single seed.
                if (_offlineMix.IsSeeded)
                {
                    return SeedCollection.Parse(_offlineMix.ServiceId);
                }

                return new SeedCollection(new Seed[] { Seed.FromMixId(_offlineMix.ServiceId) });
            }
        }

        public string SessionId
        {
            get { return _offlineMix.SessionId; }
        }

        public Task<IPlaylistItem> CurrentAsync()
        {
            throw new NotImplementedException();
        }

        public async Task<IPlaylistItem> NextAsync()
        {
            // Wraps past the end: with 10 tracks and a stored index of 10 after the last track,
            // the index resets to 0 and the first track plays again.
            if (_offlineMix.NextTrackIndex >= _trackList.Count)
            {
                _offlineMix.NextTrackIndex = 0;
            }

            var track = _trackList[_offlineMix.NextTrackIndex];
            Logger.Info(this, "Next track is: Artist name:{0}, Track name: {1}", track.ArtistName, track.TrackName);
            
            //Remove files from last playback
            await _fileOperations.CleanDirectoryAsync("TempTrackPlayback/");

            //Decrypt file
            using (var input = await _fileOperations.ReadFileStreamAsync(_offlinePath.CreateTrackPath(track.ServiceId).Path))
            using (var output = await _fileOperations.CreateFileWriteStreamAsync(_offlinePath.CreateTempTrackPlaybackPath(track.ServiceId)))
            {
                // Both streams are disposed when the using blocks end, before the playlist item is
                // pointed at the temporary file.
                _offlineTrackEncryptor.PartDecryptStream(input, output);
            }

            // The source is the decrypted temporary copy, not the stored encrypted file; artwork
            // comes from the track's artwork path.
            var playlistItem = new OfflinePlaylistItem(track, 
                _fileOperations.CreateFullNativeUri(_offlinePath.CreateTempTrackPlaybackPath(track.ServiceId)),
                _fileOperations.CreateFullNativeUri(_offlinePath.CreateArtworkPath(track.ServiceId).Path));

            // The index advances only after the item is built, so a failed read or decrypt above
            // leaves it unchanged. For example, 3 becomes 4.
            _offlineMix.NextTrackIndex += 1;

            // A failure to persist is only logged. The in-memory index has already advanced, so
            // playback continues, but a later load would use the older stored index.
            try
            {
                _musicDataContext.UpdateOfflineMixNextTrackIndex(_mix, _offlineMix.NextTrackIndex);
            }
            catch (Exception exception)
            {
                Logger.Error(this, "{0} {1}", exception.Message, exception.StackTrace);
            }

            return playlistItem;
        }

        public Task<IPlaylistItem> PreviousAsync()
        {
            throw new NotSupportedException("PreviousAsync");
        }

        public Task RefreshAsync()
        {
            return TaskUtility.NoOperation();
        }

        public void Reset()
        {
            throw new NotSupportedException("Reset");
        }

        protected override Task<bool> InitialiseCore()
        {
            // Both results are stored as returned; a null track list is handled below.
            _offlineMix = _musicDataContext.FetchOfflineMixData(_mix);
            _trackList = _musicDataContext.FetchTracksForOfflineMix(_mix);
            
            // Initialisation fails for a null or empty track list and sets ErrorState to
            // Unexpected, since NextAsync would have nothing to index.
            bool result = _trackList != null && _trackList.Count > 0;
            
            if (!result)
            {
                ErrorState = ErrorState.Unexpected;
            }

            return Task.FromResult(result);
        }

        public Task<IList<IPlaylistItem>> PeekAsync(int peekSize)
        {
            // Returns a null list rather than an empty one.
            return Task.FromResult<IList<IPlaylistItem>>(null);
        }
    }
}
