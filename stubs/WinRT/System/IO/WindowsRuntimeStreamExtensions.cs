// Stand-in for System.IO.WindowsRuntimeStreamExtensions (.NET for Windows Runtime): converts between
// .NET streams and Windows Runtime streams.
using Windows.Storage.Streams;

namespace System.IO
{
    public static class WindowsRuntimeStreamExtensions
    {
        public static Stream AsStream(this IRandomAccessStream windowsRuntimeStream)
        {
            return ToNetStream(windowsRuntimeStream, windowsRuntimeStream, windowsRuntimeStream);
        }

        public static Stream AsStreamForRead(this IInputStream windowsRuntimeStream)
        {
            return ToNetStream(windowsRuntimeStream, windowsRuntimeStream, null);
        }

        public static Stream AsStreamForWrite(this IOutputStream windowsRuntimeStream)
        {
            return ToNetStream(windowsRuntimeStream, null, windowsRuntimeStream);
        }

        public static IInputStream AsInputStream(this Stream stream)
        {
            return AsAdapter(stream);
        }

        public static IOutputStream AsOutputStream(this Stream stream)
        {
            return AsAdapter(stream);
        }

        public static IRandomAccessStream AsRandomAccessStream(this Stream stream)
        {
            return AsAdapter(stream);
        }

        private static NetStreamAdapter AsAdapter(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            return new NetStreamAdapter(stream, true);
        }

        private static Stream ToNetStream(object source, IInputStream input, IOutputStream output)
        {
            if (source == null)
            {
                throw new ArgumentNullException("windowsRuntimeStream");
            }

            var adapter = source as NetStreamAdapter;
            if (adapter != null && !(adapter.Stream is WinRtStreamAsNetStream))
            {
                return adapter.Stream;
            }

            var memory = source as InMemoryRandomAccessStream;
            if (memory != null)
            {
                return memory.Stream;
            }

            return new WinRtStreamAsNetStream(input, output);
        }
    }
}
