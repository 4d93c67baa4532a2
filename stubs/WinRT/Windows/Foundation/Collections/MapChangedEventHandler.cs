// Stand-in for Windows.Foundation.Collections.MapChangedEventHandler<K, V> (Windows Runtime).
namespace Windows.Foundation.Collections
{
    public delegate void MapChangedEventHandler<K, V>(IObservableMap<K, V> sender, IMapChangedEventArgs<K> @event);
}
