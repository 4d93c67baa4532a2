// Stand-in for the native component's ZMedia.CZMedia, over the media library stand-in's collection
// (StandIn.XnaMedia.DeviceMediaStore).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn.XnaMedia;

namespace ZMedia
{
    public sealed class CZMedia : IZMedia
    {
        private static readonly ulong[] None = new ulong[0];

        private static DeviceMediaStore Store
        {
            get { return DeviceMediaStore.Current; }
        }

        /// <summary>Where the app keeps a copy of an album's art (in its shared media folder).</summary>
        public static string DetermineArtPath(ulong albumId)
        {
            return Path.Combine("shared", "media", "art" + albumId.ToString(CultureInfo.InvariantCulture) + ".jpg").Replace('\\', '/');
        }

        /// <summary>Every song, in the phone's song list order: by title, a leading "The " not counted.</summary>
        public ulong[] GetSongs()
        {
            return InSongListOrder(Store.SongsWhere(s => true));
        }

        private static ulong[] InSongListOrder(System.Collections.Generic.IEnumerable<StoredSong> songs)
        {
            return songs
                .OrderBy(s => s.Title != null && s.Title.StartsWith("The ", StringComparison.OrdinalIgnoreCase) ? s.Title.Substring(4) : s.Title, StringComparer.CurrentCultureIgnoreCase)
                .Select(s => s.Id).ToArray();
        }

        public ulong[] GetAlbums()
        {
            return Store.Albums.ToList().Select(a => a.Id).ToArray();
        }

        public ulong[] GetArtists()
        {
            return Store.Artists.ToList().Where(a => GetArtistHasMediaAvailable(a.Id)).Select(a => a.Id).ToArray();
        }

        public ulong[] GetGenres()
        {
            return Store.Genres.ToList().Select(g => g.Id).ToArray();
        }

        public ulong[] GetPlaylists()
        {
            return Store.Playlists.ToList().Select(p => p.Id).ToArray();
        }

        public string GetTitle(ulong mediaId)
        {
            var song = Store.Song(mediaId);
            if (song != null)
            {
                return song.Title;
            }

            var album = Store.Album(mediaId);
            if (album != null)
            {
                return album.Title;
            }

            var artist = Store.Artist(mediaId);
            if (artist != null)
            {
                return artist.Name;
            }

            var genre = Store.Genre(mediaId);
            if (genre != null)
            {
                return genre.Name;
            }

            var playlist = Store.Playlist(mediaId);
            return playlist != null ? playlist.Name : string.Empty;
        }

        public long GetDuration(ulong mediaId)
        {
            var song = Store.Song(mediaId);
            if (song != null)
            {
                return song.DurationMs;
            }

            if (Store.Album(mediaId) != null)
            {
                return Store.SongsWhere(s => s.AlbumId == mediaId).Sum(s => (long)s.DurationMs);
            }

            var playlist = Store.Playlist(mediaId);
            return playlist != null ? playlist.SongIds.Select(Store.Song).Where(s => s != null).Sum(s => (long)s.DurationMs) : 0;
        }

        public ulong GetAlbumArtist(ulong albumId)
        {
            var album = Store.Album(albumId);
            return album != null ? album.ArtistId : 0;
        }

        public ulong[] GetAlbumSongs(ulong albumId)
        {
            return Store.SongsWhere(s => s.AlbumId == albumId).Select(s => s.Id).ToArray();
        }

        public ulong GetAlbumGenre(ulong albumId)
        {
            var album = Store.Album(albumId);
            return album != null ? album.GenreId : 0;
        }

        public bool GetArtistHasMediaAvailable(ulong artistId)
        {
            return Store.SongsWhere(s => s.ArtistId == artistId).Count > 0 || Store.Albums.ToList().Any(a => a.ArtistId == artistId);
        }

        public ulong[] GetArtistAlbums(ulong artistId)
        {
            return Store.Albums.ToList().Where(a => a.ArtistId == artistId).Select(a => a.Id).ToArray();
        }

        /// <summary>An artist's songs, in the phone's song list order (as the app lists them).</summary>
        public ulong[] GetArtistSongs(ulong artistId)
        {
            return InSongListOrder(Store.SongsWhere(s => s.ArtistId == artistId));
        }

        public ulong[] GetGenreAlbums(ulong genreId)
        {
            return Store.Albums.ToList().Where(a => a.GenreId == genreId).Select(a => a.Id).ToArray();
        }

        public ulong[] GetGenreSongs(ulong genreId)
        {
            return Store.SongsWhere(s => s.GenreId == genreId).Select(s => s.Id).ToArray();
        }

        public ulong[] GetPlaylistSongs(ulong playlistId)
        {
            var playlist = Store.Playlist(playlistId);
            return playlist != null ? playlist.SongIds.ToArray() : None;
        }

        public ulong GetSongAlbum(ulong songId)
        {
            var song = Store.Song(songId);
            return song != null ? song.AlbumId : 0;
        }

        public ulong GetSongArtist(ulong songId)
        {
            var song = Store.Song(songId);
            return song != null ? song.ArtistId : 0;
        }

        public ulong GetSongGenre(ulong songId)
        {
            var song = Store.Song(songId);
            return song != null ? song.GenreId : 0;
        }

        public int GetTrackNumber(ulong songId)
        {
            var song = Store.Song(songId);
            return song != null ? song.TrackNumber : 0;
        }

        public string GetFilePath(ulong songId)
        {
            var song = Store.Song(songId);
            return song == null ? null : song.FilePath ?? "media/" + songId.ToString(CultureInfo.InvariantCulture) + ".mp3";
        }

        public int GetTrackRating(ulong songId)
        {
            var song = Store.Song(songId);
            return song != null ? song.Rating : 0;
        }

        public int GetSongPlaycount(ulong songId)
        {
            var song = Store.Song(songId);
            return song != null ? song.PlayCount : 0;
        }

        public LocalMediaTrackData GetSongDetails(ulong songId)
        {
            var song = Store.Song(songId);
            if (song == null)
            {
                return new LocalMediaTrackData { SongId = songId, Deleted = true };
            }

            var album = Store.Album(song.AlbumId);
            var artist = Store.Artist(song.ArtistId);
            return new LocalMediaTrackData
            {
                SongId = song.Id,
                Name = song.Title,
                ArtistName = artist != null ? artist.Name : string.Empty,
                ArtistId = song.ArtistId,
                AlbumName = album != null ? album.Title : string.Empty,
                AlbumId = song.AlbumId,
                Artwork = DetermineArtPath(song.AlbumId),
                TrackSource = GetFilePath(songId),
                Duration = song.DurationMs / 1000,
                IsProtected = false
            };
        }

        public ulong AddSong(string filePath, int trackNumber, string title, int durationMs, string artistName, string genreName,
            string albumTitle, string albumArtistName, string albumArtPath)
        {
            return Store.AddSong(title, artistName, albumTitle, albumArtistName, genreName, trackNumber, durationMs, filePath, albumArtPath).Id;
        }

        public bool DeleteSong(ulong songId)
        {
            return Store.DeleteSong(songId);
        }
    }
}
