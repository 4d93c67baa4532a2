// Stand-in for System.Runtime.InteropServices.WindowsRuntime.WindowsRuntimeBuffer (.NET for Windows Runtime).
using Windows.Storage.Streams;

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBuffer
    {
        public static IBuffer Create(int capacity)
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException("capacity");
            }

            return new global::Windows.Storage.Streams.Buffer((uint)capacity);
        }
    }
}
