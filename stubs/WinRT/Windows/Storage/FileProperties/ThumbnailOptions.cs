// Stand-in for Windows.Storage.FileProperties.ThumbnailOptions (Windows Runtime).
using System;

namespace Windows.Storage.FileProperties
{
    [Flags]
    public enum ThumbnailOptions : uint
    {
        None = 0,
        ReturnOnlyIfCached = 1,
        ResizeThumbnail = 2,
        UseCurrentScale = 4,
    }
}
