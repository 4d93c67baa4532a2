using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Transfer;
using Nokia.Utilities;
using Nokia.Utilities.Logging;
using ZMedia;

namespace Nokia.Media.MusicClient.Models.Library
{
    /// <summary>
    /// The phone's music collection as the app sees it: the native media component's albums, artists, songs,
    /// genres and playlists made into library items by the item factory, adding bought tracks and deleting songs.
    /// </summary>
    public class MediaLibrary : IMediaLibrary
    {
        private readonly IMediaItemFactory _factory;
        private readonly IZMedia _nativeApis;
        private readonly ulong[] _empty = new ulong[0];

        public MediaLibrary(IMediaItemFactory factory, IZMedia nativeApis)
        {
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }

            if (nativeApis == null)
            {
                throw new ArgumentNullException("nativeApis");
            }

            _factory = factory;
            _nativeApis = nativeApis;
        }

        public event EventHandler<MediaLibraryEventArgs> LibraryChanged;

        public event VoidDelegate Refreshed;

        public IMusicClientLogger ClientLogger { get; set; }

        public IList<IAlbum> Albums
        {
            get { return (_nativeApis.GetAlbums() ?? _empty).Select(_factory.CreateAlbum).Where(a => a != null).OrderBy(a => a.SortName, StringComparer.CurrentCultureIgnoreCase).ToList(); }
        }

        public IList<IArtist> Artists
        {
            get { return (_nativeApis.GetArtists() ?? _empty).Select(_factory.CreateArtist).Where(a => a != null).OrderBy(a => a.SortName, StringComparer.CurrentCultureIgnoreCase).ToList(); }
        }

        public int SongCount
        {
            get { return _factory.SongCount(); }
        }

        public IList<ISong> Songs
        {
            get { return (_nativeApis.GetSongs() ?? _empty).Select(_factory.CreateSong).OrderBy(s => s.SortName, StringComparer.CurrentCultureIgnoreCase).ToList(); }
        }

        public IList<IGenre> Genres
        {
            get { return (_nativeApis.GetGenres() ?? _empty).Select(_factory.CreateGenre).OrderBy(g => g.SortName, StringComparer.CurrentCultureIgnoreCase).ToList(); }
        }

        public IList<IPlaylist> Playlists
        {
            get { return (_nativeApis.GetPlaylists() ?? _empty).Select(_factory.CreatePlaylist).OrderBy(p => p.Name, StringComparer.CurrentCultureIgnoreCase).ToList(); }
        }

        /// <summary>
        /// Adds a downloaded track to the collection. A track already there (same album, number and title) is not
        /// added again.
        /// </summary>
        public AddMusicResult AddMusicToZuneLibrary(
            string pathToMp3File,
            int trackNumber,
            string trackTitle,
            int trackDurationMSec,
            string trackArtistName,
            string trackGenreTitle,
            string albumTitle,
            string albumArtistName,
            DateTime albumReleaseDate,
            string pathToAlbumCoverArtImage,
            string pathToTrackArtistBackgroundImage,
            string pathToAlbumArtistBackgroundImage)
        {
            if (string.IsNullOrEmpty(pathToMp3File) || string.IsNullOrEmpty(trackTitle))
            {
                return AddMusicResult.UnknownError;
            }

            if (this.FindAlbumByTrackMetadata(albumTitle, trackNumber, trackTitle, trackDurationMSec) != null)
            {
                return AddMusicResult.ItemAlreadyInLibrary;
            }

            try
            {
                ulong songId = _nativeApis.AddSong(pathToMp3File, trackNumber, trackTitle, trackDurationMSec, trackArtistName,
                    trackGenreTitle, albumTitle, albumArtistName ?? trackArtistName, pathToAlbumCoverArtImage);
                if (songId == 0)
                {
                    return AddMusicResult.UnknownError;
                }

                _factory.Refresh();
                this.OnLibraryChanged(MediaLibraryChangeKind.SongAdded, _factory.CreateSong(songId));
                return AddMusicResult.Success;
            }
            catch (OutOfMemoryException)
            {
                return AddMusicResult.OutOfMemory;
            }
            catch (Exception e)
            {
                Logger.Error(this, "Adding {0} to the collection failed: {1}", trackTitle, e.Message);
                if (this.ClientLogger != null)
                {
                    this.ClientLogger.LogAsync(e, ClientLogCategory.KnownException);
                }

                return AddMusicResult.UnknownError;
            }
        }

        /// <summary>
        /// Deletes a song from the collection; the change names what went with it (its album, artist or genre when
        /// it was their last song).
        /// </summary>
        public bool DeleteFromLibrary(Song song)
        {
            if (song == null)
            {
                return false;
            }

            ulong albumId = _nativeApis.GetSongAlbum(song.Id);
            ulong artistId = _nativeApis.GetSongArtist(song.Id);
            ulong genreId = _nativeApis.GetSongGenre(song.Id);
            if (!_nativeApis.DeleteSong(song.Id))
            {
                return false;
            }

            var kind = MediaLibraryChangeKind.SongDeleted;
            var albums = _nativeApis.GetAlbums() ?? _empty;
            if (!albums.Contains(albumId))
            {
                kind |= MediaLibraryChangeKind.AlbumDeleted;
            }

            if (!(_nativeApis.GetArtists() ?? _empty).Contains(artistId))
            {
                kind |= MediaLibraryChangeKind.ArtistDeleted;
            }

            if (!(_nativeApis.GetGenres() ?? _empty).Contains(genreId))
            {
                kind |= MediaLibraryChangeKind.GenreDeleted;
            }

            _factory.Refresh();
            this.OnLibraryChanged(kind, song);
            return true;
        }

        public IAlbum FindAlbumByMetadata(string artistName, string albumTitle)
        {
            return this.Albums.FirstOrDefault(a => Same(a.Name, albumTitle) && a.Artist != null && Same(a.Artist.Name, artistName));
        }

        public IAlbum FindAlbumByTrackMetadata(string albumTitle, int trackNumber, string trackTitle, int trackDurationMSec)
        {
            return this.Albums.FirstOrDefault(a => Same(a.Name, albumTitle)
                && a.Songs.Any(s => s.TrackNumber == trackNumber && Same(s.Name, trackTitle)));
        }

        public IArtist FindArtistByMetaData(string artistName)
        {
            return this.Artists.FirstOrDefault(a => Same(a.Name, artistName));
        }

        public IGenre FindGenreByMetadata(string genreName)
        {
            return this.Genres.FirstOrDefault(g => Same(g.Name, genreName));
        }

        public IPlaylist FindPlaylistByMetaData(string playlistName)
        {
            return this.Playlists.FirstOrDefault(p => Same(p.Name, playlistName));
        }

        /// <summary>
        /// Forgets the items made so far (the collection may have changed outside the app) and tells listeners.
        /// </summary>
        public void Refresh()
        {
            _factory.Refresh();
            var handler = this.Refreshed;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Stores a picture (album art, artist background) in the app's storage under the given name.
        /// </summary>
        public void SavePicture(string fileName, Stream imageStream)
        {
            if (string.IsNullOrEmpty(fileName) || imageStream == null)
            {
                return;
            }

            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                var folder = Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(folder) && !store.DirectoryExists(folder))
                {
                    store.CreateDirectory(folder);
                }

                using (var file = store.CreateFile(fileName))
                {
                    imageStream.CopyTo(file);
                }
            }
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a ?? string.Empty, b ?? string.Empty, StringComparison.CurrentCultureIgnoreCase);
        }

        private void OnLibraryChanged(MediaLibraryChangeKind kind, ISong song)
        {
            var handler = this.LibraryChanged;
            if (handler != null)
            {
                handler(this, new MediaLibraryEventArgs(kind, song));
            }
        }
    }
}
