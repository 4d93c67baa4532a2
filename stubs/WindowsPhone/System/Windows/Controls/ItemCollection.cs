// Stand-in for Silverlight's System.Windows.Controls.ItemCollection (an items control's items; mirrors ItemsSource when set: the shared
// StandIn.Xaml.Core.ElementCollection<T> in its items mode).
using System.Collections.Specialized;

namespace System.Windows.Controls
{
    public sealed class ItemCollection : PresentationFrameworkCollection<object>, INotifyCollectionChanged
    {
        internal ItemCollection()
            : base(itemsMode: true)
        {
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add => ItemsChanged += value;
            remove => ItemsChanged -= value;
        }
    }
}
