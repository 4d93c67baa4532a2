// Stand-in for Windows.Storage.Streams.IRandomAccessStream (Windows Runtime).
using System;

namespace Windows.Storage.Streams
{
    public interface IRandomAccessStream : IInputStream, IOutputStream, IDisposable
    {
        ulong Size { get; set; }
        ulong Position { get; }
        bool CanRead { get; }
        bool CanWrite { get; }
        IInputStream GetInputStreamAt(ulong position);
        IOutputStream GetOutputStreamAt(ulong position);
        void Seek(ulong position);
        IRandomAccessStream CloneStream();
    }
}
