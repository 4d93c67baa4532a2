// Stand-in for Microsoft.Xna.Framework.Media.Playlist (a playlist of the phone's media library).
using System;
using System.Linq;
using StandIn.XnaMedia;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Playlist
    {
        private readonly StoredPlaylist _playlist;

        internal Playlist(StoredPlaylist playlist)
        {
            _playlist = playlist;
        }

        public string Name
        {
            get { return _playlist.Name; }
        }

        public SongCollection Songs
        {
            get
            {
                var store = DeviceMediaStore.Current;
                return new SongCollection(_playlist.SongIds.Select(store.Song).Where(s => s != null).Select(s => new Song(s)));
            }
        }

        public TimeSpan Duration
        {
            get { return TimeSpan.FromMilliseconds(_playlist.SongIds.Select(DeviceMediaStore.Current.Song).Where(s => s != null).Sum(s => (long)s.DurationMs)); }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
