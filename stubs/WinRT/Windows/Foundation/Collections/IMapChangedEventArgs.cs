// Stand-in for Windows.Foundation.Collections.IMapChangedEventArgs<K> (Windows Runtime).
namespace Windows.Foundation.Collections
{
    public interface IMapChangedEventArgs<K>
    {
        CollectionChange CollectionChange { get; }
        K Key { get; }
    }
}
