// Stand-in for Microsoft.Xna.Framework.Media.ArtistCollection (a list of the phone's media library items).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class ArtistCollection : IEnumerable<Artist>, IDisposable
    {
        private readonly List<Artist> _items;

        internal ArtistCollection(IEnumerable<Artist> items)
        {
            _items = items.ToList();
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Artist this[int index]
        {
            get { return _items[index]; }
        }

        public IEnumerator<Artist> GetEnumerator()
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
