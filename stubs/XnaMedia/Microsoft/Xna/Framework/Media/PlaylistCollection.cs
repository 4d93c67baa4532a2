// Stand-in for Microsoft.Xna.Framework.Media.PlaylistCollection (a list of the phone's media library items).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class PlaylistCollection : IEnumerable<Playlist>, IDisposable
    {
        private readonly List<Playlist> _items;

        internal PlaylistCollection(IEnumerable<Playlist> items)
        {
            _items = items.ToList();
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Playlist this[int index]
        {
            get { return _items[index]; }
        }

        public IEnumerator<Playlist> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }
    }
}
