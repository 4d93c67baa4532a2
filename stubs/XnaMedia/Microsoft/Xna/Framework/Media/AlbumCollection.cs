// Stand-in for Microsoft.Xna.Framework.Media.AlbumCollection (a list of the phone's media library items).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class AlbumCollection : IEnumerable<Album>, IDisposable
    {
        private readonly List<Album> _items;

        internal AlbumCollection(IEnumerable<Album> items)
        {
            _items = items.ToList();
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Album this[int index]
        {
            get { return _items[index]; }
        }

        public IEnumerator<Album> GetEnumerator()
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
