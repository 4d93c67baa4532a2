/*
 * Builds and caches the library model objects (albums, artists, genres, playlists and songs) keyed
 * by their native media id. There is one dictionary per kind, each guarded by its own static lock
 * object, which every factory instance shares. Links between objects are Lazy wrappers that call
 * back into the factory, so a song's album or an album's songs are only fetched from the native
 * APIs on first access. Refresh empties every cache so later calls build fresh objects, and album
 * creation also starts a background task that copies album art to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Utilities.Serialisation;
using ZMedia;

namespace Nokia.Media.MusicClient.Models.Library
{
    public class MediaItemFactory : IMediaItemFactory
    {
        private static object _syncAlbum = new object();
        private static object _syncArtist = new object();
        private static object _syncGenre = new object();
        private static object _syncPlaylists = new object();
        private static object _syncSongs = new object();

        private readonly IZMedia nativeApis;
        private readonly ISerialiser serializer;

        private readonly Dictionary<ulong, IAlbum> _albums = new Dictionary<ulong, IAlbum>();
        private readonly Dictionary<ulong, IArtist> _artists = new Dictionary<ulong, IArtist>();
        private readonly Dictionary<ulong, IGenre> _genres = new Dictionary<ulong, IGenre>();
        private readonly Dictionary<ulong, IPlaylist> _playlists = new Dictionary<ulong, IPlaylist>();
        private readonly Dictionary<ulong, ISong> _songs = new Dictionary<ulong, ISong>();
        /// <summary>
        /// Shared zero-length array used in place of a null id list from the native APIs, so Select
        /// and Length see an empty sequence.
        /// </summary>
        private readonly ulong[] empty = new ulong[0];

        public MediaItemFactory(IZMedia nativeApis, ISerialiser serializer)
        {
            this.nativeApis = nativeApis;
            this.serializer = serializer;
        }

        /// <summary>
        /// Set by injection; CacheArt logs through it, so it must be assigned before any art copy
        /// throws.
        /// </summary>
        [Inject]
        public IMusicClientLogger ClientLogger
        {
            protected get;
            set;
        }

        public IAlbum CreateAlbum(ulong mediaId)
        {
            lock (_syncAlbum)
            {
                // A repeated id returns the cached instance, so callers asking for the same album
                // share one object.
                if (!_albums.ContainsKey(mediaId))
                {
                    // Duration, artist, songs and genre are read only when first used, and outside
                    // this lock, so the nested Create calls they make never run while _syncAlbum
                    // is held here; only the title is read now.
                    var album = new Album(
                        mediaId,
                        new Lazy<TimeSpan>(() => TimeSpan.FromMilliseconds(nativeApis.GetDuration(mediaId))),
                        new Lazy<IArtist>(() => CreateArtist(nativeApis.GetAlbumArtist(mediaId))),
                        new Lazy<IList<ISong>>(
                            () => (nativeApis.GetAlbumSongs(mediaId) ?? empty)
                                .Select(CreateSong)
                                .ToList()),
                        new Lazy<IGenre>(() => CreateGenre(nativeApis.GetAlbumGenre(mediaId))),
                        nativeApis.GetTitle(mediaId));

                    // The album is cached before art caching starts, so a concurrent request for
                    // the same id gets this instance, not a second one.
                    _albums.Add(mediaId, album);

                    // since this method is done in the background thread
                    // the consumer doesn't have to wait until the art is cached
                    Task.Run(() => CacheArt(album));

                    return album;
                }
                return _albums[mediaId];
            }
        }

        public IArtist CreateArtist(ulong artistId)
        {
            lock (_syncArtist)
            {
                if (!_artists.ContainsKey(artistId))
                {
                    // An artist with no available media is neither built nor cached, so this check
                    // runs again on every call, and album or song Artist values can be null.
                    if (!nativeApis.GetArtistHasMediaAvailable(artistId))
                    {
                        return null;
                    }

                    Lazy<IList<IAlbum>> albums = new Lazy<IList<IAlbum>>(
                        () => (nativeApis.GetArtistAlbums(artistId) ?? empty)
                            .Select(CreateAlbum)
                            .ToList());
                    // Artist songs are sorted by SortName, while album, genre and playlist song
                    // lists keep the order the native API returns.
                    Lazy<IList<ISong>> songs = new Lazy<IList<ISong>>(
                        () => (nativeApis.GetArtistSongs(artistId) ?? empty)
                            .Select(CreateSong)
                            .OrderBy(song => song.SortName)
                            .ToList());

                    Artist artist = new Artist(
                        artistId,
                        albums,
                        songs,
                        nativeApis.GetTitle(artistId));
                    _artists.Add(artistId, artist);
                    return artist;
                }
                return _artists[artistId];
            }
        }

        public IGenre CreateGenre(ulong genreId)
        {
            lock (_syncGenre)
            {
                if (!_genres.ContainsKey(genreId))
                {
                    // The album and song lists are fetched on first access and keep that result
                    // until Refresh replaces the genre.
                    Lazy<IList<IAlbum>> albums = new Lazy<IList<IAlbum>>(
                        () =>
                        {
                            var albumIds = nativeApis.GetGenreAlbums(genreId) ?? empty;
                            return albumIds
                                .Select(CreateAlbum)
                                .ToList();
                        });
                    Lazy<IList<ISong>> songs = new Lazy<IList<ISong>>(
                        () =>
                        {
                            var songIds = nativeApis.GetGenreSongs(genreId) ?? empty;
                            return songIds
                                .Select(CreateSong)
                                .ToList();
                        });

                    Genre genre = new Genre(
                        genreId,
                        albums,
                        songs,
                        nativeApis.GetTitle(genreId));
                    _genres.Add(genreId, genre);
                    return genre;
                }
                return _genres[genreId];
            }
        }

        public IPlaylist CreatePlaylist(ulong playlistId)
        {
            lock (_syncPlaylists)
            {
                if (!_playlists.ContainsKey(playlistId))
                {
                    Lazy<IList<ISong>> songs = new Lazy<IList<ISong>>(
                        () =>
                        {
                            var songIds = nativeApis.GetPlaylistSongs(playlistId) ?? empty;
                            return songIds
                                .Select(CreateSong)
                                .ToList();
                        });

                    // The playlist duration comes from the same GetDuration call used for songs
                    // and albums, passed the playlist id.
                    Lazy<TimeSpan> duration = new Lazy<TimeSpan>(
                        () => TimeSpan.FromMilliseconds(
                            nativeApis.GetDuration(playlistId)));

                    Playlist playlist = new Playlist(
                        playlistId,
                        songs,
                        duration,
                        nativeApis.GetTitle(playlistId));
                    _playlists.Add(playlistId, playlist);
                    return playlist;
                }

                return _playlists[playlistId];
            }
        }

        /// <summary>
        /// Title, duration and track number are read now, while file path, rating and play count
        /// are read on first access and then kept, so a rating change after that is not seen until
        /// Refresh builds a new song.
        /// </summary>
        public ISong CreateSong(ulong id)
        {
            lock (_syncSongs)
            {
                if (!_songs.ContainsKey(id))
                {
                    Lazy<IAlbum> albumLazy = new Lazy<IAlbum>(() => CreateAlbum(nativeApis.GetSongAlbum(id)));
                    Lazy<IArtist> artistLazy = new Lazy<IArtist>(() => CreateArtist(nativeApis.GetSongArtist(id)));
                    Lazy<IGenre> genreLazy = new Lazy<IGenre>(() => CreateGenre(nativeApis.GetSongGenre(id)));

                    var title = nativeApis.GetTitle(id);
                    var duration = TimeSpan.FromMilliseconds(nativeApis.GetDuration(id));
                    var trackNumber = nativeApis.GetTrackNumber(id);
                    var fileLocation = new Lazy<string>(() => nativeApis.GetFilePath(id));
                    var rating = new Lazy<int>(() => nativeApis.GetTrackRating(id));
                    var playCount = new Lazy<int>(() => nativeApis.GetSongPlaycount(id));
                    var song = new Song(id, albumLazy, artistLazy, genreLazy, title, duration, trackNumber, fileLocation, rating, playCount);
                    _songs.Add(id, song);
                    return song;
                }
                return _songs[id];
            }
        }

        /// <summary>
        /// Each cache is cleared under its own lock, one after another, so the five caches are not
        /// cleared as a single step. Objects handed out earlier stay usable, and their unevaluated
        /// Lazy links will fill the new caches.
        /// </summary>
        public void Refresh()
        {
            lock (_syncAlbum)
            {
                _albums.Clear();
            }

            lock (_syncArtist)
            {
                _artists.Clear();
            }

            lock (_syncGenre)
            {
                _genres.Clear();
            }

            lock (_syncPlaylists)
            {
                _playlists.Clear();
            }


            lock (_syncSongs)
            {
                _songs.Clear();
            }
        }

        /// <summary>
        /// The count comes straight from the native song list, not from the song cache, so it is
        /// correct even before any song has been created.
        /// </summary>
        public int SongCount()
        {
            return (nativeApis.GetSongs() ?? empty).Length;
        }

        /// <summary>
        /// Runs on a background task; the art is written only when the album returns a non-empty
        /// stream, to the path CZMedia.DetermineArtPath gives for the album id.
        /// </summary>
        private void CacheArt(Album album)
        {
            if (album != null)
            {
                var path = CZMedia.DetermineArtPath(album.Id);
                try
                {
                    Stream dataStream = album.GetAlbumArt();
                    if (dataStream != null && dataStream.Length > 0)
                    {
                        serializer.EnsureSharedMediaFolderExists();
                        serializer.CopyTo(dataStream, path, false);
                    }
                }
                catch(Exception e)
                {
                    // Exceptions are logged and not rethrown, since nothing awaits the task that
                    // runs this method.
                    ClientLogger.LogAsync(e, ClientLogCategory.Internal,  false);
                }
            }
        }
    }
}
