// Stand-in for Nokia.InteropServices.WindowsRuntime.BufferFactory (imaging SDK): a buffer over another buffer's memory
// for the SDK's use (the stand-in reads and writes the given buffer itself, so it is handed back as it is).
using System;
using Windows.Storage.Streams;

namespace Nokia.InteropServices.WindowsRuntime
{
    public static class BufferFactory
    {
        public static IBuffer CreateFromBuffer(IBuffer buffer, object dispatcher)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            return buffer;
        }
    }
}
