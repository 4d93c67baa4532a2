/*
 * Backs the main library view with five lists: artists, albums, songs and genres grouped by
 * alphabet key, plus playlists. Each list loads lazily. The first getter read that finds the
 * backing field null queues the matching Load method on the thread pool and returns null; that
 * Load method later assigns the list through the setter, which raises the change notification.
 * Each Load also clears its loading flag and sets its Has flag from the library contents.
 * Song-added and deletion callbacks clear or rebuild lists, and the play commands start local
 * playback and open the player page on success.
 */
using System.Collections.Generic;
using Nokia.Music.Features.Extensions;
using System.Threading;
using System.Windows.Input;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Utilities.Phone.Input;

namespace Nokia.Media.MusicClient.ViewModels.MyMusic
{
    public class MyMusicViewModel : MyMusicViewModelBase
    {
        /// <summary>
        /// The five list fields start null, and null is what makes the getters queue a load.
        /// </summary>
        private IList<AlphaKeyGroup<IArtist>> _artists;
        private IList<AlphaKeyGroup<IAlbum>> _albums;
        private IList<AlphaKeyGroup<ISong>> _songs;
        private IList<AlphaKeyGroup<IGenre>> _genres;
        private IList<IPlaylist> _playlists;
        /// <summary>
        /// Both the loading flags and the Has flags start true, so until the first load finishes
        /// nothing reports a list as empty.
        /// </summary>
        private bool _artistsLoading = true;
        private bool _albumsLoading = true;
        private bool _songsLoading = true;
        private bool _genreLoading = true;
        private bool _playlistsLoading = true;
        private bool _hasArtists = true;
        private bool _hasAlbums = true;
        private bool _hasSongs = true;
        private bool _hasGenres = true;
        private bool _hasPlaylists = true;

        public MyMusicViewModel()
        {
            this.PlaylistNavigateCommand = new DelegateCommand<IPlaylist>(this.OnPlaylistNavigateCommand);
            this.PlayAlbumCommand = new DelegateCommand<IAlbum>(this.OnPlayAlbumCommand);
            this.PlayGenreCommand = new DelegateCommand<IGenre>(this.OnPlayGenreCommand);
            this.PlayArtistCommand = new DelegateCommand<IArtist>(this.OnPlayArtistCommand);
            this.PlayPlaylistCommand = new DelegateCommand<IPlaylist>(this.OnPlayPlaylistCommand);
        }

        public IList<AlphaKeyGroup<IAlbum>> Albums
        {
            get
            {
                // The load runs on a thread-pool thread and this read still returns null, so a
                // reader gets the list only after LoadAlbums assigns it through the setter and the
                // change notification is raised.
                if (this._albums == null)
                {
                    this.ApplicationDispatcher.ThreadPoolDispatch(this.LoadAlbums);
                }

                return this._albums;
            }

            // Assigned by LoadAlbums and cleared by OnSongAdded; clearing it makes the next getter
            // read queue a new load.
            set { this.SetProperty(ref this._albums, value, "Albums"); }
        }

        public IList<AlphaKeyGroup<IArtist>> Artists
        {
            get
            {
                if (this._artists == null)
                {
                    this.ApplicationDispatcher.ThreadPoolDispatch(this.LoadArtists);
                }

                return this._artists;
            }

            set { this.SetProperty(ref this._artists, value, "Artists"); }
        }

        public IList<AlphaKeyGroup<ISong>> Songs
        {
            get
            {
                if (this._songs == null)
                {
                    this.ApplicationDispatcher.ThreadPoolDispatch(this.LoadSongs);
                }

                return this._songs;
            }

            set { this.SetProperty(ref this._songs, value, "Songs"); }
        }

        public IList<AlphaKeyGroup<IGenre>> Genres
        {
            get
            {
                if (this._genres == null)
                {
                    this.ApplicationDispatcher.ThreadPoolDispatch(this.LoadGenres);
                }

                return this._genres;
            }

            set { this.SetProperty(ref this._genres, value, "Genres"); }
        }

        /// <summary>
        /// Unlike the other four lists this one is not grouped: LoadPlaylists assigns the library's
        /// playlist list as it is.
        /// </summary>
        public IList<IPlaylist> Playlists
        {
            get
            {
                if (this._playlists == null)
                {
                    this.ApplicationDispatcher.ThreadPoolDispatch(this.LoadPlaylists);
                }

                return this._playlists;
            }

            set { this.SetProperty(ref this._playlists, value, "Playlists"); }
        }

        public bool ArtistsLoading
        {
            get { return this._artistsLoading; }
            set { this.SetProperty(ref this._artistsLoading, value, "ArtistsLoading"); }
        }

        public bool AlbumsLoading
        {
            get { return this._albumsLoading; }
            set { this.SetProperty(ref this._albumsLoading, value, "AlbumsLoading"); }
        }

        public bool SongsLoading
        {
            get { return this._songsLoading; }
            set { this.SetProperty(ref this._songsLoading, value, "SongsLoading"); }
        }

        public bool GenresLoading
        {
            get { return this._genreLoading; }
            set { this.SetProperty(ref this._genreLoading, value, "GenresLoading"); }
        }

        public bool PlaylistsLoading
        {
            get { return this._playlistsLoading; }
            set { this.SetProperty(ref this._playlistsLoading, value, "PlaylistsLoading"); }
        }

        public bool HasArtists
        {
            get { return this._hasArtists; }
            set { this.SetProperty(ref this._hasArtists, value, "HasArtists"); }
        }

        public bool HasAlbums
        {
            get { return this._hasAlbums; }
            set { this.SetProperty(ref this._hasAlbums, value, "HasAlbums"); }
        }

        public bool HasSongs
        {
            get { return this._hasSongs; }
            set { this.SetProperty(ref this._hasSongs, value, "HasSongs"); }
        }

        public bool HasGenres
        {
            get { return this._hasGenres; }
            set { this.SetProperty(ref this._hasGenres, value, "HasGenres"); }
        }

        public bool HasPlaylists
        {
            get { return this._hasPlaylists; }
            set { this.SetProperty(ref this._hasPlaylists, value, "HasPlaylists"); }
        }

        public ICommand PlayAlbumCommand { get; private set; }

        public ICommand PlayArtistCommand { get; private set; }

        public ICommand PlayGenreCommand { get; private set; }

        public ICommand PlayPlaylistCommand { get; private set; }

        public ICommand PlaylistNavigateCommand { get; private set; }

        protected override void OnPlaySongCollectionCommand()
        {
            // All-songs playback is given id 0 rather than the id of an item, with the flag true
            // and start index 0.
            bool started = this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.AllSongs, 0ul, true, 0, null);
            if (!started)
            {
                // On failure the library is refreshed, and RaisePropertyChanged with an empty name
                // signals that every property changed, so bindings re-read all getters.
                this.MediaLibrary.Refresh();
                this.RaisePropertyChanged(string.Empty);
                return;
            }

            this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
            // History receives the library's whole song list with the same flag and index that
            // were passed to playback.
            this.PlayHistory.WriteRecentPlay(this.MediaLibrary.Songs, true, 0);
        }

        protected override void OnPlaySongCommand(ISong song)
        {
            bool started = false;
            // The index comes from the library's flat Songs list, not from the grouped Songs
            // property, because all-songs playback is given a position in that flat list.
            int index = this.MediaLibrary.Songs.IndexOf(song);
            if (index >= 0)
            {
                started = this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.AllSongs, 0ul, false, index, null);
            }

            // A song missing from the library is handled like a failed start: refresh and
            // re-notify instead of playing.
            if (!started)
            {
                this.MediaLibrary.Refresh();
                this.RaisePropertyChanged(string.Empty);
                return;
            }

            this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
            this.PlayHistory.WriteRecentPlay(this.MediaLibrary.Songs, false, index);
        }

        /// <summary>
        /// Does nothing here; the lists load on demand through their getters instead.
        /// </summary>
        protected override void OnViewValidationPassed()
        {
        }

        protected override bool RefreshDataAndVerify()
        {
            // Always reports valid data, since this view reads nothing from MediaNavigation.
            return true;
        }

        protected override void OnSongAdded()
        {
            // Each list is cleared through its setter, which raises the change notification; the
            // next getter read then finds null and queues a fresh load.
            this.Artists = null;
            this.Albums = null;
            this.Songs = null;
            this.Genres = null;
            this.Playlists = null;
        }

        protected override bool OnSongDeleted(ISong song)
        {
            // Reloads synchronously on the calling thread, unlike the getters, and returns true
            // whatever song is passed.
            this.LoadSongs();
            return true;
        }

        /// <summary>
        /// Each deleted-item callback rebuilds only its own grouped list; the song argument is not
        /// used.
        /// </summary>
        protected override bool OnAlbumDeleted(ISong song)
        {
            this.LoadAlbums();
            return true;
        }

        protected override bool OnArtistDeleted(ISong song)
        {
            this.LoadArtists();
            return true;
        }

        protected override bool OnGenreDeleted(ISong song)
        {
            this.LoadGenres();
            return true;
        }

        private void LoadAlbums()
        {
            // The Has flag and the loading flag are set before the list, so for an empty library
            // HasAlbums is already false when the empty grouped list arrives.
            this.HasAlbums = this.MediaLibrary.Albums.AnySafe();
            this.AlbumsLoading = false;
            // Grouping uses SortName and the culture of whichever thread runs the load.
            this.Albums = AlphaKeyGroup<IAlbum>.CreateGroups(this.MediaLibrary.Albums, Thread.CurrentThread.CurrentCulture, item => item.SortName, true);
        }

        private void LoadArtists()
        {
            this.HasArtists = this.MediaLibrary.Artists.AnySafe();
            this.ArtistsLoading = false;
            this.Artists = AlphaKeyGroup<IArtist>.CreateGroups(this.MediaLibrary.Artists, Thread.CurrentThread.CurrentCulture, item => item.SortName, true);
        }

        private void LoadGenres()
        {
            this.HasGenres = this.MediaLibrary.Genres.AnySafe();
            this.GenresLoading = false;
            this.Genres = AlphaKeyGroup<IGenre>.CreateGroups(this.MediaLibrary.Genres, Thread.CurrentThread.CurrentCulture, item => item.SortName, true);
        }

        private void LoadPlaylists()
        {
            this.HasPlaylists = this.MediaLibrary.Playlists.AnySafe();
            this.PlaylistsLoading = false;
            this.Playlists = this.MediaLibrary.Playlists;
        }

        private void LoadSongs()
        {
            this.HasSongs = this.MediaLibrary.Songs.AnySafe();
            this.SongsLoading = false;
            this.Songs = AlphaKeyGroup<ISong>.CreateGroups(this.MediaLibrary.Songs, Thread.CurrentThread.CurrentCulture, item => item.SortName, true);
        }

        private void OnPlayAlbumCommand(IAlbum album)
        {
            // An album with no songs is ignored rather than started; the artist, genre and
            // playlist handlers below keep the same guard.
            if (album.Songs.Count <= 0)
            {
                return;
            }

            if (this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.Album, album.Id, false, 0, null))
            {
                this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                this.PlayHistory.WriteRecentPlay(album, false, 0);
            }
        }

        private void OnPlayArtistCommand(IArtist artist)
        {
            if (artist.Songs.Count <= 0)
            {
                return;
            }

            // Artist and genre playback pass true while album and playlist pass false, each with
            // index 0.
            if (this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.Artist, artist.Id, true, 0, null))
            {
                this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                this.PlayHistory.WriteRecentPlay(artist, true, 0);
            }
        }

        private void OnPlayGenreCommand(IGenre genre)
        {
            if (genre.Songs.Count <= 0)
            {
                return;
            }

            if (this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.Genre, genre.Id, true, 0, null))
            {
                this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                this.PlayHistory.WriteRecentPlay(genre, true, 0);
            }
        }

        private void OnPlayPlaylistCommand(IPlaylist playlist)
        {
            if (playlist.Songs.Count <= 0)
            {
                return;
            }

            if (this.InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.Playlist, playlist.Id, false, 0, null))
            {
                this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                this.PlayHistory.WriteRecentPlay(playlist, false, 0);
            }
        }

        /// <summary>
        /// Starts no playback; it only passes the playlist to MediaNavigation.
        /// </summary>
        private void OnPlaylistNavigateCommand(IPlaylist playlist)
        {
            this.MediaNavigation.NavigateTo(playlist);
        }
    }
}
