// Part of the media library stand-in (no counterpart on the phone): the stand-in phone's music collection, read from
// medialibrary.json beside the program, plus the songs added at run time (kept in a file of this user: the
// MEDIA_LIBRARY_FILE setting, else <local app data>/StandIn.MediaLibrary/added.json). Shared by the XNA media library
// and ZMedia stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace StandIn.XnaMedia
{
    public sealed class DeviceMediaStore
    {
        private static readonly object Gate = new object();
        private static DeviceMediaStore _current;

        private DeviceMediaStore()
        {
            Artists = new List<StoredArtist>();
            Genres = new List<StoredGenre>();
            Albums = new List<StoredAlbum>();
            Songs = new List<StoredSong>();
            Playlists = new List<StoredPlaylist>();
        }

        public static DeviceMediaStore Current
        {
            get
            {
                lock (Gate)
                {
                    return _current ?? (_current = Load());
                }
            }
        }

        /// <summary>Raised after a song was added or deleted.</summary>
        public static event EventHandler Changed;

        [JsonProperty("artists")]
        public List<StoredArtist> Artists { get; set; }

        [JsonProperty("genres")]
        public List<StoredGenre> Genres { get; set; }

        [JsonProperty("albums")]
        public List<StoredAlbum> Albums { get; set; }

        [JsonProperty("songs")]
        public List<StoredSong> Songs { get; set; }

        [JsonProperty("playlists")]
        public List<StoredPlaylist> Playlists { get; set; }

        public static string AddedFile
        {
            get
            {
                var setting = Environment.GetEnvironmentVariable("MEDIA_LIBRARY_FILE");
                return !string.IsNullOrEmpty(setting)
                    ? setting
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "StandIn.MediaLibrary", "added.json");
            }
        }

        /// <summary>Forgets the loaded collection so the next use reads the files again (host helper).</summary>
        public static void Reload()
        {
            lock (Gate)
            {
                _current = null;
            }
        }

        private static DeviceMediaStore Load()
        {
            var store = new DeviceMediaStore();
            var shipped = Path.Combine(AppContext.BaseDirectory, "medialibrary.json");
            if (File.Exists(shipped))
            {
                JsonConvert.PopulateObject(File.ReadAllText(shipped), store);
            }

            if (File.Exists(AddedFile))
            {
                var added = JsonConvert.DeserializeObject<DeviceMediaStore>(File.ReadAllText(AddedFile));
                store.Artists.AddRange(added.Artists.Where(a => store.Artists.All(x => x.Id != a.Id)));
                store.Genres.AddRange(added.Genres.Where(g => store.Genres.All(x => x.Id != g.Id)));
                store.Albums.AddRange(added.Albums.Where(a => store.Albums.All(x => x.Id != a.Id)));
                store.Songs.AddRange(added.Songs.Where(s => store.Songs.All(x => x.Id != s.Id)));
            }

            return store;
        }

        public StoredSong Song(ulong id)
        {
            lock (Gate)
            {
                return Songs.FirstOrDefault(s => s.Id == id);
            }
        }

        public StoredAlbum Album(ulong id)
        {
            lock (Gate)
            {
                return Albums.FirstOrDefault(a => a.Id == id);
            }
        }

        public StoredArtist Artist(ulong id)
        {
            lock (Gate)
            {
                return Artists.FirstOrDefault(a => a.Id == id);
            }
        }

        public StoredGenre Genre(ulong id)
        {
            lock (Gate)
            {
                return Genres.FirstOrDefault(g => g.Id == id);
            }
        }

        public StoredPlaylist Playlist(ulong id)
        {
            lock (Gate)
            {
                return Playlists.FirstOrDefault(p => p.Id == id);
            }
        }

        public List<StoredSong> SongsWhere(Func<StoredSong, bool> predicate)
        {
            lock (Gate)
            {
                return Songs.Where(predicate).OrderBy(s => s.AlbumId).ThenBy(s => s.TrackNumber).ToList();
            }
        }

        /// <summary>Adds a song (with its artist, album and genre when new); the added collection is saved.</summary>
        public StoredSong AddSong(string title, string artistName, string albumTitle, string albumArtistName, string genreName,
            int trackNumber, int durationMs, string filePath, string albumArtPath)
        {
            StoredSong song;
            lock (Gate)
            {
                var artist = ArtistNamed(artistName);
                var albumArtist = ArtistNamed(string.IsNullOrEmpty(albumArtistName) ? artistName : albumArtistName);
                var genre = string.IsNullOrEmpty(genreName) ? null : Genres.FirstOrDefault(g => g.Name == genreName);
                if (genre == null && !string.IsNullOrEmpty(genreName))
                {
                    genre = new StoredGenre { Id = NextId(3000, Genres.Select(g => g.Id)), Name = genreName, Added = true };
                    Genres.Add(genre);
                }

                var album = Albums.FirstOrDefault(a => a.Title == albumTitle && a.ArtistId == albumArtist.Id);
                if (album == null)
                {
                    album = new StoredAlbum { Id = NextId(2000, Albums.Select(a => a.Id)), Title = albumTitle, ArtistId = albumArtist.Id, GenreId = genre != null ? genre.Id : 0, ArtPath = albumArtPath, Added = true };
                    Albums.Add(album);
                }

                song = new StoredSong
                {
                    Id = NextId(10000, Songs.Select(s => s.Id)),
                    Title = title,
                    AlbumId = album.Id,
                    ArtistId = artist.Id,
                    GenreId = genre != null ? genre.Id : 0,
                    TrackNumber = trackNumber,
                    DurationMs = durationMs,
                    FilePath = filePath,
                    Added = true
                };
                Songs.Add(song);
                SaveAdded();
            }

            RaiseChanged();
            return song;
        }

        public bool DeleteSong(ulong id)
        {
            lock (Gate)
            {
                var song = Songs.FirstOrDefault(s => s.Id == id);
                if (song == null)
                {
                    return false;
                }

                Songs.Remove(song);
                foreach (var playlist in Playlists)
                {
                    playlist.SongIds.Remove(id);
                }

                Albums.RemoveAll(a => Songs.All(s => s.AlbumId != a.Id));
                SaveAdded();
            }

            RaiseChanged();
            return true;
        }

        private StoredArtist ArtistNamed(string name)
        {
            var artist = Artists.FirstOrDefault(a => a.Name == name);
            if (artist == null)
            {
                artist = new StoredArtist { Id = NextId(1000, Artists.Select(a => a.Id)), Name = name, Added = true };
                Artists.Add(artist);
            }

            return artist;
        }

        private static ulong NextId(ulong floor, IEnumerable<ulong> used)
        {
            return Math.Max(floor, used.DefaultIfEmpty(floor).Max()) + 1;
        }

        private void SaveAdded()
        {
            var added = new DeviceMediaStore
            {
                Artists = Artists.Where(a => a.Added).ToList(),
                Genres = Genres.Where(g => g.Added).ToList(),
                Albums = Albums.Where(a => a.Added).ToList(),
                Songs = Songs.Where(s => s.Added).ToList()
            };
            Directory.CreateDirectory(Path.GetDirectoryName(AddedFile));
            File.WriteAllText(AddedFile, JsonConvert.SerializeObject(added, Formatting.Indented));
        }

        private static void RaiseChanged()
        {
            var handler = Changed;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }
    }
}
