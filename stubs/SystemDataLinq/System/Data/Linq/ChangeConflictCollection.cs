// Stand-in for System.Data.Linq.ChangeConflictCollection (LINQ to SQL on Windows Phone).
using System.Collections;
using System.Collections.Generic;

namespace System.Data.Linq
{
    public sealed class ChangeConflictCollection : ICollection<ObjectChangeConflict>
    {
        private readonly List<ObjectChangeConflict> _items = new List<ObjectChangeConflict>();

        public ObjectChangeConflict this[int index]
        {
            get { return _items[index]; }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        internal void Fill(IEnumerable<ObjectChangeConflict> conflicts)
        {
            _items.Clear();
            _items.AddRange(conflicts);
        }

        public void ResolveAll(RefreshMode mode)
        {
            ResolveAll(mode, true);
        }

        public void ResolveAll(RefreshMode mode, bool autoResolveDeletes)
        {
            foreach (var conflict in _items)
            {
                conflict.Resolve(mode, autoResolveDeletes);
            }
        }

        public void Clear()
        {
            _items.Clear();
        }

        public bool Contains(ObjectChangeConflict item)
        {
            return _items.Contains(item);
        }

        public void CopyTo(ObjectChangeConflict[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        void ICollection<ObjectChangeConflict>.Add(ObjectChangeConflict item)
        {
            _items.Add(item);
        }

        bool ICollection<ObjectChangeConflict>.Remove(ObjectChangeConflict item)
        {
            return _items.Remove(item);
        }

        public IEnumerator<ObjectChangeConflict> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
