// Stand-in for Windows.Storage.Streams.InputStreamOptions (Windows Runtime).
using System;

namespace Windows.Storage.Streams
{
    [Flags]
    public enum InputStreamOptions : uint
    {
        None = 0,
        Partial = 1,
        ReadAhead = 2,
    }
}
