// Stand-in for Windows.Foundation.Collections.CollectionChange (Windows Runtime).
namespace Windows.Foundation.Collections
{
    public enum CollectionChange
    {
        Reset = 0,
        ItemInserted = 1,
        ItemRemoved = 2,
        ItemChanged = 3,
    }
}
