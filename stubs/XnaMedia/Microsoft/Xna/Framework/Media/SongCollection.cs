// Stand-in for Microsoft.Xna.Framework.Media.SongCollection (a list of the phone's media library items).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class SongCollection : IEnumerable<Song>, IDisposable
    {
        private readonly List<Song> _items;

        internal SongCollection(IEnumerable<Song> items)
        {
            _items = items.ToList();
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Song this[int index]
        {
            get { return _items[index]; }
        }

        public IEnumerator<Song> GetEnumerator()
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
