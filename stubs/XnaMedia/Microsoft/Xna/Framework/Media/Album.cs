// Stand-in for Microsoft.Xna.Framework.Media.Album (an album of the phone's media library).
using System;
using System.IO;
using System.Linq;
using StandIn.XnaMedia;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Album : IEquatable<Album>
    {
        private readonly StoredAlbum _album;

        internal Album(StoredAlbum album)
        {
            _album = album;
        }

        public string Name
        {
            get { return _album.Title; }
        }

        public Artist Artist
        {
            get
            {
                var artist = DeviceMediaStore.Current.Artist(_album.ArtistId);
                return artist == null ? null : new Artist(artist);
            }
        }

        public Genre Genre
        {
            get
            {
                var genre = DeviceMediaStore.Current.Genre(_album.GenreId);
                return genre == null ? null : new Genre(genre);
            }
        }

        public SongCollection Songs
        {
            get { return new SongCollection(DeviceMediaStore.Current.SongsWhere(s => s.AlbumId == _album.Id).Select(s => new Song(s))); }
        }

        public TimeSpan Duration
        {
            get { return TimeSpan.FromMilliseconds(DeviceMediaStore.Current.SongsWhere(s => s.AlbumId == _album.Id).Sum(s => (long)s.DurationMs)); }
        }

        public bool HasArt
        {
            get { return !string.IsNullOrEmpty(_album.ArtPath) && File.Exists(_album.ArtPath); }
        }

        public Stream GetAlbumArt()
        {
            return HasArt ? new MemoryStream(File.ReadAllBytes(_album.ArtPath)) : null;
        }

        public Stream GetThumbnail()
        {
            return GetAlbumArt();
        }

        public bool Equals(Album other)
        {
            return other != null && other._album.Id == _album.Id;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Album);
        }

        public override int GetHashCode()
        {
            return _album.Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
