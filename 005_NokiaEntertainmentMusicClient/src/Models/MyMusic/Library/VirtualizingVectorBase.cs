using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    /// <summary>
    /// A read-only list for item controls whose items are fetched on demand: Count comes from
    /// GetCountAsync when the list is (re)populated, first when the list is first used (its Count
    /// read, e.g. by the list control it is shown in); reading an index not fetched yet returns null
    /// and starts its fetch, and the fetched item replaces the placeholder (Replace notification).
    /// Changes are raised on the thread that called RePopulate (the UI thread).
    /// </summary>
    internal abstract class VirtualizingVectorBase<T> : IList<T>, IList, INotifyCollectionChanged, INotifyPropertyChanged where T : class
    {
        private readonly Dictionary<int, T> _fetched = new Dictionary<int, T>();
        private readonly HashSet<int> _pending = new HashSet<int>();
        private int _count;
        private int _generation;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Count
        {
            get
            {
                if (_generation == 0)
                {
                    RePopulate();
                }

                return _count;
            }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= _count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                T item;
                if (_fetched.TryGetValue(index, out item))
                {
                    return item;
                }

                FetchItem(index);
                return null;
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Drops what was fetched, reads the count again and tells bindings the list was reset.
        /// </summary>
        public async void RePopulate()
        {
            await RePopulateAsync();
        }

        public async Task RePopulateAsync()
        {
            int generation = ++_generation;
            _fetched.Clear();
            _pending.Clear();
            RePopulateCore();
            int count = await GetCountAsync();
            if (generation != _generation)
            {
                return;
            }

            _count = count < 0 ? 0 : count;
            OnPropertyChanged("Count");
            OnPropertyChanged("Item[]");
            var handler = CollectionChanged;
            if (handler != null)
            {
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public int IndexOf(T item)
        {
            return item == null ? -1 : GetIndexOf(item);
        }

        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        public IEnumerator<T> GetEnumerator()
        {
            int count = Count;
            for (int i = 0; i < count; i++)
            {
                yield return this[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            for (int i = 0; i < _count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            for (int i = 0; i < _count; i++)
            {
                array.SetValue(this[i], index + i);
            }
        }

        bool IList.Contains(object value)
        {
            return Contains(value as T);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as T);
        }

        public void Add(T item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public void Insert(int index, T item)
        {
            throw new NotSupportedException();
        }

        public bool Remove(T item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Drops any state of the subclass tied to the old contents.
        /// </summary>
        protected abstract void RePopulateCore();

        protected abstract Task<int> GetCountAsync();

        protected abstract Task<T> GetItemAsync(int index);

        protected abstract int GetIndexOf(T item);

        private async void FetchItem(int index)
        {
            if (!_pending.Add(index))
            {
                return;
            }

            int generation = _generation;
            T item = await GetItemAsync(index);
            if (generation != _generation)
            {
                return;
            }

            _pending.Remove(index);
            if (item == null)
            {
                return;
            }

            _fetched[index] = item;
            var handler = CollectionChanged;
            if (handler != null)
            {
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, null, index));
            }
        }

        private void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
