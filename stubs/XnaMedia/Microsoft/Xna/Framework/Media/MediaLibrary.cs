// Stand-in for Microsoft.Xna.Framework.Media.MediaLibrary (the phone's music collection), over the stand-in's local
// collection (StandIn.XnaMedia.DeviceMediaStore).
using System;
using System.Linq;
using StandIn.XnaMedia;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class MediaLibrary : IDisposable
    {
        private readonly DeviceMediaStore _store = DeviceMediaStore.Current;

        public SongCollection Songs
        {
            get { return new SongCollection(_store.SongsWhere(s => true).Select(s => new Song(s))); }
        }

        public AlbumCollection Albums
        {
            get { return new AlbumCollection(_store.Albums.ToList().Select(a => new Album(a))); }
        }

        public ArtistCollection Artists
        {
            get { return new ArtistCollection(_store.Artists.ToList().Select(a => new Artist(a))); }
        }

        public GenreCollection Genres
        {
            get { return new GenreCollection(_store.Genres.ToList().Select(g => new Genre(g))); }
        }

        public PlaylistCollection Playlists
        {
            get { return new PlaylistCollection(_store.Playlists.ToList().Select(p => new Playlist(p))); }
        }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
