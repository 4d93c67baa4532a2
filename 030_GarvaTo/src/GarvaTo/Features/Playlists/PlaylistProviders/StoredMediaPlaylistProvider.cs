using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music.Types;

namespace GarvaTo.Features.Playlists.PlaylistProviders
{
    /// <summary>
    /// Plays songs of the user's library from the copies stored on the device: the chosen song's
    /// album from that song on, or, for an artist collection, all the artist's songs album by
    /// album. Songs without a stored copy are skipped. The list plays through once.
    /// </summary>
    public class StoredMediaPlaylistProvider : InitialisableLockBase, IPlaylistProvider
    {
        private readonly ILibraryDataContext _dataContext;
        private readonly IOfflinePath _offlinePath;
        private readonly IFileOperations _fileOperations;
        private StoredMediaPlayable _playable;
        private List<ISong> _songs = new List<ISong>();

        /// <summary>
        /// Index of the song NextAsync returns; -1 before the first.
        /// </summary>
        private int _currentIndex = -1;

        public StoredMediaPlaylistProvider(IDispatcher dispatcher, ILibraryDataContext dataContext, IOfflinePath offlinePath, IFileOperations fileOperations)
            : base(dispatcher)
        {
            _dataContext = dataContext;
            _offlinePath = offlinePath;
            _fileOperations = fileOperations;
        }

        public event EventHandler<EventArgs> PlaylistUpdated;

        public ErrorState ErrorState { get; private set; }

        public string Name { get; private set; }

        public bool IsPreReleaseContent
        {
            get { return false; }
        }

        public string SessionId
        {
            get { return null; }
        }

        public SeedCollection Seeds
        {
            get { return null; }
        }

        public bool IsStreamingPlaylist
        {
            get { return false; }
        }

        public bool IsSkipRestricted
        {
            get { return false; }
        }

        public bool IsRestoring { get; set; }

        public bool HasNext
        {
            get { return _currentIndex + 1 < _songs.Count; }
        }

        public bool AutoPlayTrack
        {
            get { return HasNext; }
        }

        public bool HasPrevious
        {
            get { return _currentIndex > 0; }
        }

        public UserEventPlayType PlayType
        {
            get { return UserEventPlayType.Offline; }
        }

        public void SetPlayable(StoredMediaPlayable playable)
        {
            _playable = playable;
            Name = playable != null ? playable.Name : null;
        }

        public async Task<IPlaylistItem> FetchNextAsync()
        {
            await InitialiseAsync();
            return HasNext ? ToItem(_songs[_currentIndex + 1]) : null;
        }

        public async Task<IPlaylistItem> NextAsync()
        {
            await InitialiseAsync();
            if (!HasNext)
            {
                return null;
            }

            _currentIndex++;
            return ToItem(_songs[_currentIndex]);
        }

        public async Task<IPlaylistItem> PreviousAsync()
        {
            await InitialiseAsync();
            if (!HasPrevious)
            {
                return _currentIndex == 0 && _songs.Count > 0 ? ToItem(_songs[0]) : null;
            }

            _currentIndex--;
            return ToItem(_songs[_currentIndex]);
        }

        public async Task RefreshAsync(bool forceRefresh = false, bool newSession = false)
        {
            if (forceRefresh)
            {
                string currentId = _currentIndex >= 0 && _currentIndex < _songs.Count ? _songs[_currentIndex].Id : null;
                LoadSongs();
                _currentIndex = currentId == null ? -1 : _songs.FindIndex(s => s.Id == currentId);
                OnPlaylistUpdated();
            }
            else
            {
                await InitialiseAsync();
            }
        }

        public void Reset()
        {
            _currentIndex = -1;
        }

        public async Task<IList<IPlaylistItem>> PeekAsync(int peekSize)
        {
            await InitialiseAsync();
            return _songs.Skip(_currentIndex + 1).Take(peekSize).Select(ToItem).ToList();
        }

        /// <summary>
        /// Positions the list on the restored song, so that the next song follows it.
        /// </summary>
        public void SetRestoredItem(IPlaylistItem item)
        {
            if (item == null)
            {
                return;
            }

            int index = _songs.FindIndex(s => s.Id == item.StoreId);
            if (index >= 0)
            {
                _currentIndex = index;
            }
        }

        public void SourceChanged()
        {
            string currentId = _currentIndex >= 0 && _currentIndex < _songs.Count ? _songs[_currentIndex].Id : null;
            LoadSongs();
            _currentIndex = currentId == null ? -1 : _songs.FindIndex(s => s.Id == currentId);
            OnPlaylistUpdated();
        }

        /// <summary>
        /// A stored copy that cannot be played is skipped by the player; there is nothing to
        /// fetch again, so no error is handled here.
        /// </summary>
        public bool HandleError(ErrorState error)
        {
            ErrorState = error;
            return false;
        }

        protected override Task<bool> InitialiseCore()
        {
            LoadSongs();
            if (_playable != null && _playable.Data != null)
            {
                // The chosen song plays first.
                _currentIndex = _songs.FindIndex(s => s.Id == _playable.Data.Id) - 1;
                if (_currentIndex < -1)
                {
                    _currentIndex = -1;
                }
            }

            return Task.FromResult(_songs.Count > 0);
        }

        private void LoadSongs()
        {
            var songs = new List<ISong>();
            ISong chosen = _playable != null ? _playable.Data : null;
            if (chosen != null)
            {
                if (_playable.OfflinePlayArtistCollection && !string.IsNullOrEmpty(chosen.ArtistId))
                {
                    foreach (IAlbum album in _dataContext.FetchAlbums(chosen.ArtistId) ?? new IAlbum[0])
                    {
                        songs.AddRange(_dataContext.FetchSongs(album.Id, chosen.ArtistId) ?? new ISong[0]);
                    }
                }
                else if (!string.IsNullOrEmpty(chosen.AlbumId))
                {
                    songs.AddRange(_dataContext.FetchSongs(chosen.AlbumId, chosen.ArtistId) ?? new ISong[0]);
                }

                if (!songs.Any(s => s.Id == chosen.Id))
                {
                    songs.Insert(0, chosen);
                }
            }

            _songs = songs.Where(s => s.IsAvailable).ToList();
            Logger.Debug(this, "Stored media playlist has {0} songs", _songs.Count);
        }

        private IPlaylistItem ToItem(ISong song)
        {
            PathInfo path = _offlinePath.CreateTrackPath(song.Id);
            Uri source = path == null || string.IsNullOrEmpty(path.Path) ? null : _fileOperations.CreateFullNativeUri(path.Path);
            return new StoredMediaPlaylistItem(song, source);
        }

        private void OnPlaylistUpdated()
        {
            EventHandler<EventArgs> handler = PlaylistUpdated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
