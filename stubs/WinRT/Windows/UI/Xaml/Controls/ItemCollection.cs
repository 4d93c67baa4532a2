// Stand-in for Windows.UI.Xaml.Controls.ItemCollection (Windows Runtime) (an items control's items; mirrors ItemsSource when set: the shared
// StandIn.Xaml.Core.ElementCollection<T> in its items mode).
using System.Collections.Specialized;

namespace Windows.UI.Xaml.Controls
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
