// Stand-in support: the base of both hosts' element collections (PresentationFrameworkCollection<T>): tells its owner of items
// added and removed; an items control's ItemCollection also raises CollectionChanged and can mirror an ItemsSource.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace StandIn.Xaml.Core
{
    public class ElementCollection<T> : Collection<T>
    {
        private readonly bool _itemsMode;
        private bool _mirroring;
        private bool _refilling;

        public ElementCollection()
        {
        }

        /// <param name="itemsMode">An items control's items: CollectionChanged is raised, and <see cref="Mirror"/> fills it from an
        /// ItemsSource (then it is read-only).</param>
        private protected ElementCollection(bool itemsMode)
        {
            _itemsMode = itemsMode;
        }

        internal event Action<T> ItemAdded;

        internal event Action<T> ItemRemoved;

        internal event Action Changed;

        /// <summary>The items mode's CollectionChanged (the host's ItemCollection exposes it).</summary>
        private protected event NotifyCollectionChangedEventHandler ItemsChanged;

        /// <summary>Fills the items from an ItemsSource (null: empties them and makes them writable again).</summary>
        internal void Mirror(IEnumerable source)
        {
            _mirroring = source != null;
            _refilling = true;
            try
            {
                ClearItems();
                if (source != null)
                {
                    foreach (var item in source) Insert(Count, (T)item);
                }
            }
            finally
            {
                _refilling = false;
            }
            ItemsChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void CheckWritable()
        {
            if (_mirroring && !_refilling) throw new InvalidOperationException("Operation not supported while ItemsSource is in use.");
        }

        private void Insert(int index, T item)
        {
            base.InsertItem(index, item);
            ItemAdded?.Invoke(item);
            Changed?.Invoke();
        }

        private void RaiseItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_itemsMode && !_refilling) ItemsChanged?.Invoke(this, e);
        }

        protected override void InsertItem(int index, T item)
        {
            CheckWritable();
            Insert(index, item);
            RaiseItemsChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        protected override void SetItem(int index, T item)
        {
            CheckWritable();
            var old = this[index];
            base.SetItem(index, item);
            ItemRemoved?.Invoke(old);
            ItemAdded?.Invoke(item);
            Changed?.Invoke();
            RaiseItemsChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, old, index));
        }

        protected override void RemoveItem(int index)
        {
            CheckWritable();
            var old = this[index];
            base.RemoveItem(index);
            ItemRemoved?.Invoke(old);
            Changed?.Invoke();
            RaiseItemsChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, old, index));
        }

        protected override void ClearItems()
        {
            CheckWritable();
            var olds = new T[Count];
            CopyTo(olds, 0);
            base.ClearItems();
            foreach (var old in olds) ItemRemoved?.Invoke(old);
            Changed?.Invoke();
            RaiseItemsChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
