// Stand-in for Windows.Foundation.Collections.IObservableMap<K, V> (Windows Runtime).
using System.Collections.Generic;

namespace Windows.Foundation.Collections
{
    public interface IObservableMap<K, V> : IDictionary<K, V>
    {
        event MapChangedEventHandler<K, V> MapChanged;
    }
}
