// Stand-in for Microsoft.Xna.Framework.Media.GenreCollection (a list of the phone's media library items).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class GenreCollection : IEnumerable<Genre>, IDisposable
    {
        private readonly List<Genre> _items;

        internal GenreCollection(IEnumerable<Genre> items)
        {
            _items = items.ToList();
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Genre this[int index]
        {
            get { return _items[index]; }
        }

        public IEnumerator<Genre> GetEnumerator()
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
