using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Download;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music;
using Nokia.Music.Types;

namespace GarvaTo.Features.Library
{
    /// <summary>
    /// The user's offline library: saving a song or an album stores it in the library database
    /// and has the media manager download it; the downloading listeners' progress and status are
    /// passed on as the librarian's events, and a finished or failed download is written back.
    /// </summary>
    public class Librarian : InitialisableLockBase, ILibrarian
    {
        private readonly ILibraryDataContext _dataContext;
        private readonly IMediaManager _mediaManager;
        private readonly IMusicClient _musicClient;
        private readonly ILibrarianDownloadingSongListener _songListener;
        private readonly ILibrarianDownloadingAlbumListener _albumListener;
        private int _busyCount;

        public Librarian(ILibraryDataContext dataContext, IMediaManager mediaManager, IMusicClient musicClient, ILibrarianDownloadingSongListener songListener, ILibrarianDownloadingAlbumListener albumListener, IDispatcher dispatcher)
            : base(dispatcher)
        {
            _dataContext = dataContext;
            _mediaManager = mediaManager;
            _musicClient = musicClient;
            _songListener = songListener;
            _albumListener = albumListener;
            LastUpdated = DateTime.MinValue;
        }

        public event EventHandler<LibrarianStatusEventArgs<ISong>> DownloadSongStatusChangedEventHandler;

        public event EventHandler<LibrarianProgressEventArgs<ISong>> DownloadSongProgressChangedEventHandler;

        public event EventHandler<LibrarianStatusEventArgs<IAlbum>> DownloadAlbumStatusChangedEventHandler;

        public event EventHandler<LibrarianProgressEventArgs<IAlbum>> DownloadAlbumProgressChangedEventHandler;

        public event EventHandler LibraryChanged;

        public bool IsBusy
        {
            get { return _busyCount > 0; }
        }

        public bool HasSongs
        {
            get { return _dataContext.FetchSongCount() > 0; }
        }

        public DateTime LastUpdated { get; private set; }

        protected override async Task<bool> InitialiseCore()
        {
            await _dataContext.InitialiseAsync();
            await _mediaManager.InitialiseAsync();

            _songListener.StatusCalculated += OnSongStatusCalculated;
            _songListener.ProgressCalculated += OnSongProgressCalculated;
            _albumListener.StatusCalculated += OnAlbumStatusCalculated;
            _albumListener.ProgressCalculated += OnAlbumProgressCalculated;
            return true;
        }

        /// <summary>
        /// Saves the song and starts its download; a song already in the library is not added
        /// again.
        /// </summary>
        public async Task<AddProductResult> AddSong(ISong song)
        {
            await InitialiseAsync();
            if (song == null || string.IsNullOrEmpty(song.Id))
            {
                return new AddProductResult(AddProductOperationState.Unspecified, "LIB1");
            }

            if (_dataContext.SongExists(song.Id))
            {
                return new AddProductResult(AddProductOperationState.AlreadyDownloaded);
            }

            return await SaveAndDownloadAsync(song.Id, null, new[] { song }, false);
        }

        /// <summary>
        /// Saves the album with those of its tracks not yet in the library and downloads them; an
        /// album whose tracks are all in the library is not added again.
        /// </summary>
        public async Task<AddProductResult> AddAlbum(Product album)
        {
            await InitialiseAsync();
            var tracks = await FetchTracksAsync(album);
            if (tracks == null)
            {
                return new AddProductResult(AddProductOperationState.ServiceIssue, "LIB2");
            }

            var newSongs = tracks.Where(s => !_dataContext.SongExists(s.Id)).ToArray();
            if (newSongs.Length == 0)
            {
                return new AddProductResult(AddProductOperationState.AlreadyDownloaded);
            }

            Album libraryAlbum = Types.Album.FromProduct(album);
            libraryAlbum.TrackCount = tracks.Count;
            return await SaveAndDownloadAsync(album.Id, libraryAlbum, newSongs, false);
        }

        /// <summary>
        /// Downloads a song saved before whose download failed.
        /// </summary>
        public async Task<AddProductResult> RetryAddSong(ISong song)
        {
            await InitialiseAsync();
            if (song == null || string.IsNullOrEmpty(song.Id))
            {
                return new AddProductResult(AddProductOperationState.Unspecified, "LIB3");
            }

            return await SaveAndDownloadAsync(song.Id, null, new[] { song }, true);
        }

        /// <summary>
        /// Downloads again the tracks of a saved album whose download failed.
        /// </summary>
        public async Task<AddProductResult> RetryAddAlbum(Product album)
        {
            await InitialiseAsync();
            var tracks = await FetchTracksAsync(album);
            if (tracks == null)
            {
                return new AddProductResult(AddProductOperationState.ServiceIssue, "LIB4");
            }

            Album libraryAlbum = Types.Album.FromProduct(album);
            libraryAlbum.TrackCount = tracks.Count;
            return await SaveAndDownloadAsync(album.Id, libraryAlbum, tracks.ToArray(), true);
        }

        public async Task DeleteSong(ISong song)
        {
            if (song == null)
            {
                return;
            }

            _songListener.RemoveDownloadingSong(song);
            await _mediaManager.Remove(song, true);
            _dataContext.DeleteSong(song);
            OnLibraryChanged();
        }

        public async Task DeleteAlbum(IAlbum album)
        {
            if (album == null)
            {
                return;
            }

            _albumListener.RemoveDownloadingAlbum(album);
            foreach (var song in _dataContext.FetchSongs(album.Id, null))
            {
                _songListener.RemoveDownloadingSong(song);
                await _mediaManager.Remove(song, true);
            }

            _dataContext.DeleteAlbum(album);
            OnLibraryChanged();
        }

        public IArtist[] FetchArtists()
        {
            return _dataContext.FetchArtists();
        }

        public IAlbum[] FetchAlbums()
        {
            return _dataContext.FetchAlbums();
        }

        public IAlbum[] FetchArtistAlbums(string artistId)
        {
            return _dataContext.FetchAlbums(artistId);
        }

        public IAlbum FetchAlbumDetails(string albumId)
        {
            return string.IsNullOrEmpty(albumId) ? null : _dataContext.FetchAlbumDetails(albumId);
        }

        /// <summary>
        /// The saved songs of the album (of the artist, when given), with their local artwork.
        /// </summary>
        public Task<ISong[]> FetchAlbumSongs(string albumId, string artistId)
        {
            var songs = _dataContext.FetchSongs(albumId, artistId);
            _mediaManager.UpdateLocalArtworkUris(songs);
            return Task.FromResult(songs);
        }

        public Task<bool> SongExists(string songId)
        {
            return Task.FromResult(!string.IsNullOrEmpty(songId) && _dataContext.SongExists(songId));
        }

        public string[] FetchSongIds()
        {
            return _dataContext.FetchSongIds();
        }

        public string[] FetchAlbumIds()
        {
            return _dataContext.FetchAlbumIds();
        }

        public ISong[] GetDownloadingSongs()
        {
            return _songListener.DownloadingSongs.ToArray();
        }

        public IAlbum[] GetDownloadingAlbums()
        {
            return _albumListener.DownloadingAlbums.ToArray();
        }

        /// <summary>
        /// The album's tracks as library songs (read from the service when the product does not
        /// carry them); null when the service can't give them.
        /// </summary>
        private async Task<List<ISong>> FetchTracksAsync(Product album)
        {
            if (album == null || string.IsNullOrEmpty(album.Id))
            {
                return null;
            }

            List<Product> tracks = album.Tracks;
            if (tracks == null || tracks.Count == 0)
            {
                var response = await _musicClient.GetProductAsync(album.Id);
                if (!response.Succeeded || response.Result == null || response.Result.Tracks == null)
                {
                    Logger.Warning(this, "Could not read the tracks of album {0}: {1}", album.Id, response.StatusCode);
                    return null;
                }

                tracks = response.Result.Tracks;
            }

            return tracks.Select((t, i) =>
            {
                // The tracks of an album answer name the album they are taken from.
                if (t.TakenFrom == null)
                {
                    t.TakenFrom = album;
                }

                return (ISong)Song.FromProduct(t, i + 1, false);
            }).Where(s => s != null).ToList();
        }

        private async Task<AddProductResult> SaveAndDownloadAsync(string groupTag, Album album, ISong[] songs, bool retry)
        {
            _busyCount++;
            try
            {
                foreach (var song in songs)
                {
                    var songAlbum = album ?? _dataContext.FetchAlbumDetails(song.AlbumId) ?? new Album { Id = song.AlbumId, Name = song.AlbumName, SortName = song.AlbumName, ArtistId = song.AlbumArtistId ?? song.ArtistId, ArtistName = song.ArtistName };
                    var artist = _dataContext.FetchArtist(song.ArtistId) ?? new LibraryArtist { Id = song.ArtistId, Name = song.ArtistName, SortName = song.ArtistName };
                    song.DownloadStatus = DownloadStatus.Pending;
                    _dataContext.SaveSong(song, songAlbum, artist);
                    _songListener.AddDownloadingSong(song);
                }

                if (album != null)
                {
                    _albumListener.AddDownloadingAlbum(album);
                }

                var outcome = retry ? await _mediaManager.RetryDownload(groupTag, songs) : await _mediaManager.Download(groupTag, songs);
                if (!outcome.Succeeded)
                {
                    foreach (var song in songs)
                    {
                        song.DownloadStatus = DownloadStatus.TemporaryFail;
                        _songListener.RemoveDownloadingSong(song);
                    }

                    if (album != null)
                    {
                        _albumListener.RemoveDownloadingAlbum(album);
                    }

                    return new AddProductResult(AddProductOperationState.ServiceIssue, retry ? "LIB6" : "LIB5");
                }

                OnLibraryChanged();
                return new AddProductResult(AddProductOperationState.Success);
            }
            finally
            {
                _busyCount--;
            }
        }

        private void OnSongStatusCalculated(object sender, StatusEventArgs e)
        {
            var args = e as LibrarianStatusEventArgs<ISong>;
            if (args == null || args.Item == null)
            {
                return;
            }

            args.Item.DownloadStatus = args.Status;
            if (args.Status == DownloadStatus.Complete)
            {
                args.Item.IsAvailable = true;
                OnLibraryChanged();
            }

            DownloadSongStatusChangedEventHandler?.Invoke(this, args);
        }

        private void OnSongProgressCalculated(object sender, ProgressEventArgs e)
        {
            var args = e as LibrarianProgressEventArgs<ISong>;
            if (args == null || args.Item == null)
            {
                return;
            }

            args.Item.DownloadProgress = args.Progress;
            DownloadSongProgressChangedEventHandler?.Invoke(this, args);
        }

        private void OnAlbumStatusCalculated(object sender, StatusEventArgs e)
        {
            var args = e as LibrarianStatusEventArgs<IAlbum>;
            if (args == null || args.Item == null)
            {
                return;
            }

            if (args.Status == DownloadStatus.Complete)
            {
                OnLibraryChanged();
            }

            DownloadAlbumStatusChangedEventHandler?.Invoke(this, args);
        }

        private void OnAlbumProgressCalculated(object sender, ProgressEventArgs e)
        {
            var args = e as LibrarianProgressEventArgs<IAlbum>;
            if (args != null && args.Item != null)
            {
                DownloadAlbumProgressChangedEventHandler?.Invoke(this, args);
            }
        }

        private void OnLibraryChanged()
        {
            LastUpdated = DateTime.UtcNow;
            LibraryChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
