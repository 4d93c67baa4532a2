// Stand-in for Microsoft.Xna.Framework.Media.Song (a song of the phone's media library).
using System;
using StandIn.XnaMedia;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Song : IEquatable<Song>
    {
        private readonly StoredSong _song;

        internal Song(StoredSong song)
        {
            _song = song;
        }

        internal ulong Id
        {
            get { return _song.Id; }
        }

        internal string FilePath
        {
            get { return _song.FilePath; }
        }

        public string Name
        {
            get { return _song.Title; }
        }

        public TimeSpan Duration
        {
            get { return TimeSpan.FromMilliseconds(_song.DurationMs); }
        }

        public int TrackNumber
        {
            get { return _song.TrackNumber; }
        }

        public int PlayCount
        {
            get { return _song.PlayCount; }
        }

        public int Rating
        {
            get { return _song.Rating; }
        }

        public bool IsProtected
        {
            get { return false; }
        }

        public bool IsRated
        {
            get { return _song.Rating > 0; }
        }

        public Artist Artist
        {
            get
            {
                var artist = DeviceMediaStore.Current.Artist(_song.ArtistId);
                return artist == null ? null : new Artist(artist);
            }
        }

        public Album Album
        {
            get
            {
                var album = DeviceMediaStore.Current.Album(_song.AlbumId);
                return album == null ? null : new Album(album);
            }
        }

        public Genre Genre
        {
            get
            {
                var genre = DeviceMediaStore.Current.Genre(_song.GenreId);
                return genre == null ? null : new Genre(genre);
            }
        }

        public bool Equals(Song other)
        {
            return other != null && other.Id == Id;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Song);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
