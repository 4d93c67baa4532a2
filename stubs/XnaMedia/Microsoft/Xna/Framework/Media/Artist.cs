// Stand-in for Microsoft.Xna.Framework.Media.Artist (an artist of the phone's media library).
using System;
using System.Linq;
using StandIn.XnaMedia;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Artist : IEquatable<Artist>
    {
        private readonly StoredArtist _artist;

        internal Artist(StoredArtist artist)
        {
            _artist = artist;
        }

        public string Name
        {
            get { return _artist.Name; }
        }

        public SongCollection Songs
        {
            get { return new SongCollection(DeviceMediaStore.Current.SongsWhere(s => s.ArtistId == _artist.Id).Select(s => new Song(s))); }
        }

        public AlbumCollection Albums
        {
            get { return new AlbumCollection(DeviceMediaStore.Current.Albums.Where(a => a.ArtistId == _artist.Id).ToList().Select(a => new Album(a))); }
        }

        public bool Equals(Artist other)
        {
            return other != null && other._artist.Id == _artist.Id;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Artist);
        }

        public override int GetHashCode()
        {
            return _artist.Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
