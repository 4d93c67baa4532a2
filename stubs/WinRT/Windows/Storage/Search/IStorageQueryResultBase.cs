// Stand-in for Windows.Storage.Search.IStorageQueryResultBase (Windows Runtime).
using Windows.Foundation;

namespace Windows.Storage.Search
{
    public interface IStorageQueryResultBase
    {
        StorageFolder Folder { get; }
        event TypedEventHandler<IStorageQueryResultBase, object> ContentsChanged;
    }
}
