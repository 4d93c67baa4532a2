namespace Nokia.Utilities.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// A list that holds one slot per item of a large remote result set and fetches the items a page at a time,
    /// when a slot of a page not yet fetched is first read. A subclass fetches a page in FetchPage, sizes the
    /// list from the first answer with InitialiseContainer, fills slots with UpdateWithRealItem and reports the
    /// outcome with PageRequestCompleted. The list is never longer than the count limit given.
    /// </summary>
    /// <typeparam name="T">The data type held in the VirtualisedDataItem wrapper</typeparam>
    public abstract class VirtualisedListSource<T> : IVirtualisedListSource<T> where T : class
    {
        /// <summary>
        /// A page that fails is fetched again this many times before the failure is reported.
        /// </summary>
        private const int MaxPageRetries = 1;

        private readonly object syncRoot = new object();
        private readonly int? countLimit;
        private readonly List<VirtualisedDataItem<T>> items = new List<VirtualisedDataItem<T>>();
        private readonly HashSet<int> requestedPages = new HashSet<int>();
        private readonly Dictionary<int, int> pageFailures = new Dictionary<int, int>();

        protected VirtualisedListSource(int pageSize, int? countLimit)
        {
            if (pageSize <= 0)
            {
                throw new ArgumentOutOfRangeException("pageSize");
            }

            this.PageSize = pageSize;
            this.countLimit = countLimit;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Count
        {
            get
            {
                lock (this.syncRoot)
                {
                    return this.items.Count;
                }
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsFixedSize
        {
            get { return true; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public int PageSize { get; private set; }

        public int Pages
        {
            get { return (this.Count + this.PageSize - 1) / this.PageSize; }
        }

        public object SyncRoot
        {
            get { return this.syncRoot; }
        }

        /// <summary>
        /// Reading a slot whose page has not been asked for asks for it.
        /// </summary>
        public VirtualisedDataItem<T> this[int index]
        {
            get
            {
                VirtualisedDataItem<T> slot;
                lock (this.syncRoot)
                {
                    slot = this.items[index];
                }

                this.RequestPage(index / this.PageSize);
                return slot;
            }

            set
            {
                throw new NotSupportedException("The slots of a virtualised list are filled by its pages.");
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (VirtualisedDataItem<T>)value; }
        }

        /// <summary>
        /// Empties the list and asks for the first page, whose answer sizes the list.
        /// </summary>
        public void Initialise()
        {
            this.ResetState();
            this.NotifyAll();
            this.RequestPage(0);
        }

        public void InitialiseWithData(IEnumerable<VirtualisedDataItem<T>> data, int totalCount)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            this.ResetState();
            lock (this.syncRoot)
            {
                this.items.AddRange(data.Take(this.Limit(totalCount)));
                while (this.items.Count < this.Limit(totalCount))
                {
                    this.items.Add(new VirtualisedDataItem<T>());
                }

                // Pages whose every slot came with data need no fetch.
                for (var page = 0; page * this.PageSize < this.items.Count; page++)
                {
                    var slots = this.items.Skip(page * this.PageSize).Take(this.PageSize);
                    if (slots.All(slot => slot.Item != null))
                    {
                        this.requestedPages.Add(page);
                    }
                }
            }

            this.NotifyAll();
        }

        /// <summary>
        /// Drops the fetched data; slots stay, and their pages are fetched again when read.
        /// </summary>
        public void FreeMemory()
        {
            lock (this.syncRoot)
            {
                foreach (var slot in this.items)
                {
                    slot.Item = null;
                }

                this.requestedPages.Clear();
                this.pageFailures.Clear();
            }
        }

        /// <summary>
        /// The items fetched so far, in list order.
        /// </summary>
        public IList<T> GetFetchedItems()
        {
            lock (this.syncRoot)
            {
                return this.items.Where(slot => slot.Item != null).Select(slot => slot.Item).ToList();
            }
        }

        public void Clear()
        {
            this.ResetState();
            this.NotifyAll();
        }

        public bool Contains(VirtualisedDataItem<T> item)
        {
            return this.IndexOf(item) >= 0;
        }

        public int IndexOf(VirtualisedDataItem<T> item)
        {
            lock (this.syncRoot)
            {
                return this.items.IndexOf(item);
            }
        }

        public void CopyTo(VirtualisedDataItem<T>[] array, int arrayIndex)
        {
            lock (this.syncRoot)
            {
                this.items.CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// Enumerates a snapshot of the slots without fetching pages.
        /// </summary>
        public IEnumerator<VirtualisedDataItem<T>> GetEnumerator()
        {
            List<VirtualisedDataItem<T>> snapshot;
            lock (this.syncRoot)
            {
                snapshot = this.items.ToList();
            }

            return snapshot.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Add(VirtualisedDataItem<T> item)
        {
            throw new NotSupportedException("A virtualised list is sized by its source.");
        }

        public void Insert(int index, VirtualisedDataItem<T> item)
        {
            throw new NotSupportedException("A virtualised list is sized by its source.");
        }

        public bool Remove(VirtualisedDataItem<T> item)
        {
            throw new NotSupportedException("A virtualised list is sized by its source.");
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException("A virtualised list is sized by its source.");
        }

        int IList.Add(object value)
        {
            this.Add((VirtualisedDataItem<T>)value);
            return -1;
        }

        bool IList.Contains(object value)
        {
            return this.Contains(value as VirtualisedDataItem<T>);
        }

        int IList.IndexOf(object value)
        {
            return this.IndexOf(value as VirtualisedDataItem<T>);
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, (VirtualisedDataItem<T>)value);
        }

        void IList.Remove(object value)
        {
            this.Remove((VirtualisedDataItem<T>)value);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            lock (this.syncRoot)
            {
                ((ICollection)this.items).CopyTo(array, index);
            }
        }

        /// <summary>
        /// Fetches one page; its answer comes back through InitialiseContainer, UpdateWithRealItem and
        /// PageRequestCompleted.
        /// </summary>
        protected abstract void FetchPage(int pageNumber);

        /// <summary>
        /// Sizes the list to the total the source reports (no more than the count limit), with empty slots.
        /// </summary>
        protected void InitialiseContainer(int totalCount)
        {
            this.InitialiseContainer(totalCount, true);
        }

        /// <summary>
        /// Sizes the list to the total the source reports (no more than the count limit), with empty slots.
        /// Slots already filled keep their items; listeners hear of the change when notify is true.
        /// </summary>
        protected void InitialiseContainer(int totalCount, bool notify)
        {
            lock (this.syncRoot)
            {
                var size = this.Limit(totalCount);
                if (this.items.Count > size)
                {
                    this.items.RemoveRange(size, this.items.Count - size);
                }

                while (this.items.Count < size)
                {
                    this.items.Add(new VirtualisedDataItem<T>());
                }
            }

            if (notify)
            {
                this.NotifyAll();
            }
        }

        /// <summary>
        /// Records the outcome of a page fetch. Returns true when a failed page should be fetched again (the
        /// first failure of a page), false when it succeeded or has failed too often, so the failure is reported.
        /// </summary>
        protected bool PageRequestCompleted(int pageNumber, bool succeeded)
        {
            lock (this.syncRoot)
            {
                if (succeeded)
                {
                    this.pageFailures.Remove(pageNumber);
                    return false;
                }

                int failures;
                this.pageFailures.TryGetValue(pageNumber, out failures);
                this.pageFailures[pageNumber] = ++failures;
                if (failures <= MaxPageRetries)
                {
                    return true;
                }

                // Given up: the page may be asked for again when one of its slots is next read.
                this.requestedPages.Remove(pageNumber);
                this.pageFailures.Remove(pageNumber);
                return false;
            }
        }

        /// <summary>
        /// Puts a fetched item into its slot; an index past the end of the list is ignored.
        /// </summary>
        protected void UpdateWithRealItem(int index, T item)
        {
            VirtualisedDataItem<T> slot = null;
            lock (this.syncRoot)
            {
                if (index >= 0 && index < this.items.Count)
                {
                    slot = this.items[index];
                }
            }

            if (slot != null)
            {
                slot.Item = item;
            }
        }

        protected virtual void NotifyCollectionChanged()
        {
            var handler = this.CollectionChanged;
            if (handler != null)
            {
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void RequestPage(int pageNumber)
        {
            lock (this.syncRoot)
            {
                if (!this.requestedPages.Add(pageNumber))
                {
                    return;
                }
            }

            this.FetchPage(pageNumber);
        }

        private int Limit(int totalCount)
        {
            var size = Math.Max(0, totalCount);
            return this.countLimit.HasValue ? Math.Min(size, this.countLimit.Value) : size;
        }

        private void ResetState()
        {
            lock (this.syncRoot)
            {
                this.items.Clear();
                this.requestedPages.Clear();
                this.pageFailures.Clear();
            }
        }

        private void NotifyAll()
        {
            this.NotifyPropertyChanged("Count");
            this.NotifyPropertyChanged("Pages");
            this.NotifyCollectionChanged();
        }
    }
}
