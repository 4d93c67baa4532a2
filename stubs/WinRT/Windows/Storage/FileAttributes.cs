// Stand-in for Windows.Storage.FileAttributes (Windows Runtime).
using System;

namespace Windows.Storage
{
    [Flags]
    public enum FileAttributes : uint
    {
        Normal = 0,
        ReadOnly = 1,
        Directory = 16,
        Archive = 32,
        Temporary = 256,
    }
}
