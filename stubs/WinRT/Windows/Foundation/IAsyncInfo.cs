// Stand-in for Windows.Foundation.IAsyncInfo (Windows Runtime).
using System;

namespace Windows.Foundation
{
    public interface IAsyncInfo
    {
        uint Id { get; }
        AsyncStatus Status { get; }
        Exception ErrorCode { get; }
        void Cancel();
        void Close();
    }
}
