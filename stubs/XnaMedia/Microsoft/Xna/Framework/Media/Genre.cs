// Stand-in for Microsoft.Xna.Framework.Media.Genre (a genre of the phone's media library).
using System.Linq;
using StandIn.XnaMedia;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Genre
    {
        private readonly StoredGenre _genre;

        internal Genre(StoredGenre genre)
        {
            _genre = genre;
        }

        public string Name
        {
            get { return _genre.Name; }
        }

        public SongCollection Songs
        {
            get { return new SongCollection(DeviceMediaStore.Current.SongsWhere(s => s.GenreId == _genre.Id).Select(s => new Song(s))); }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
