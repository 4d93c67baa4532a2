// Stand-in for Windows.Storage.StorageItemTypes (Windows Runtime).
using System;

namespace Windows.Storage
{
    [Flags]
    public enum StorageItemTypes : uint
    {
        None = 0,
        File = 1,
        Folder = 2,
    }
}
