// Stand-in for Windows.UI.Xaml.PresentationFrameworkCollection (Windows Runtime)<T> (base of the element collections).
using System;
using System.Collections.ObjectModel;

namespace Windows.UI.Xaml
{
    public class PresentationFrameworkCollection<T> : Collection<T>
    {
        internal event Action<T> ItemAdded;

        internal event Action<T> ItemRemoved;

        internal event Action Changed;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            ItemAdded?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            ItemRemoved?.Invoke(old);
            ItemAdded?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            var old = this[index];
            base.RemoveItem(index);
            ItemRemoved?.Invoke(old);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            var olds = new T[Count];
            CopyTo(olds, 0);
            base.ClearItems();
            foreach (var old in olds) ItemRemoved?.Invoke(old);
            Changed?.Invoke();
        }
    }
}
