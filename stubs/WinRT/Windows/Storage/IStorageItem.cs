// Stand-in for Windows.Storage.IStorageItem (Windows Runtime).
using System;
using Windows.Foundation;
using Windows.Storage.FileProperties;

namespace Windows.Storage
{
    public interface IStorageItem
    {
        string Name { get; }
        string Path { get; }
        FileAttributes Attributes { get; }
        DateTimeOffset DateCreated { get; }
        IAsyncAction RenameAsync(string desiredName);
        IAsyncAction RenameAsync(string desiredName, NameCollisionOption option);
        IAsyncAction DeleteAsync();
        IAsyncAction DeleteAsync(StorageDeleteOption option);
        IAsyncOperation<BasicProperties> GetBasicPropertiesAsync();
        bool IsOfType(StorageItemTypes type);
    }
}
