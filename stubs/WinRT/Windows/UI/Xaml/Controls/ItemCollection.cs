// Stand-in for Windows.UI.Xaml.Controls.ItemCollection (Windows Runtime) (an items control's items; mirrors ItemsSource when set).
using System;
using System.Collections;
using System.Collections.Specialized;

namespace Windows.UI.Xaml.Controls
{
    public sealed class ItemCollection : PresentationFrameworkCollection<object>, INotifyCollectionChanged
    {
        private bool _mirroring;
        private bool _refilling;

        internal ItemCollection()
        {
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        internal void Mirror(IEnumerable source)
        {
            _mirroring = source != null;
            _refilling = true;
            try
            {
                ClearItems();
                if (source != null)
                {
                    foreach (var item in source) base.InsertItem(Count, item);
                }
            }
            finally
            {
                _refilling = false;
            }
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void CheckWritable()
        {
            if (_mirroring && !_refilling) throw new InvalidOperationException("Operation not supported while ItemsSource is in use.");
        }

        protected override void InsertItem(int index, object item)
        {
            CheckWritable();
            base.InsertItem(index, item);
            if (!_refilling) CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        protected override void RemoveItem(int index)
        {
            CheckWritable();
            var item = this[index];
            base.RemoveItem(index);
            if (!_refilling) CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }

        protected override void SetItem(int index, object item)
        {
            CheckWritable();
            var old = this[index];
            base.SetItem(index, item);
            if (!_refilling) CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, old, index));
        }

        protected override void ClearItems()
        {
            CheckWritable();
            base.ClearItems();
            if (!_refilling) CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
