// Stand-in for System.Runtime.InteropServices.WindowsRuntime.WindowsRuntimeBufferExtensions (.NET for
// Windows Runtime): byte arrays and memory streams as IBuffer and back.
using System.IO;
using Windows.Storage.Streams;
namespace System.Runtime.InteropServices.WindowsRuntime
{
    using Buffer = global::Windows.Storage.Streams.Buffer;

    public static class WindowsRuntimeBufferExtensions
    {
        public static IBuffer AsBuffer(this byte[] source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            return new Buffer(source, 0, (uint)source.Length, (uint)source.Length);
        }

        public static IBuffer AsBuffer(this byte[] source, int offset, int length)
        {
            return AsBuffer(source, offset, length, length);
        }

        public static IBuffer AsBuffer(this byte[] source, int offset, int length, int capacity)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (offset < 0 || length < 0 || capacity < length || offset + (long)capacity > source.Length)
            {
                throw new ArgumentOutOfRangeException("capacity");
            }

            return new Buffer(source, offset, (uint)capacity, (uint)length);
        }

        public static byte[] ToArray(this IBuffer source)
        {
            return ToArray(source, 0, (int)source.Length);
        }

        public static byte[] ToArray(this IBuffer source, uint sourceIndex, int count)
        {
            var buffer = Buffer.Of(source);
            if (count < 0 || sourceIndex + (long)count > buffer.Capacity)
            {
                throw new ArgumentOutOfRangeException("count");
            }

            var result = new byte[count];
            Array.Copy(buffer.Data, buffer.Offset + (int)sourceIndex, result, 0, count);
            return result;
        }

        public static void CopyTo(this byte[] source, IBuffer destination)
        {
            CopyTo(source, 0, destination, 0, source.Length);
        }

        public static void CopyTo(this byte[] source, int sourceIndex, IBuffer destination, uint destinationIndex, int count)
        {
            var buffer = Buffer.Of(destination);
            if (destinationIndex + (long)count > buffer.Capacity)
            {
                throw new ArgumentException("The destination buffer is too small.", "destination");
            }

            Array.Copy(source, sourceIndex, buffer.Data, buffer.Offset + (int)destinationIndex, count);
            if (destinationIndex + count > buffer.Length)
            {
                buffer.Length = destinationIndex + (uint)count;
            }
        }

        public static void CopyTo(this IBuffer source, byte[] destination)
        {
            CopyTo(source, 0, destination, 0, (int)source.Length);
        }

        public static void CopyTo(this IBuffer source, uint sourceIndex, byte[] destination, int destinationIndex, int count)
        {
            var buffer = Buffer.Of(source);
            Array.Copy(buffer.Data, buffer.Offset + (int)sourceIndex, destination, destinationIndex, count);
        }

        public static void CopyTo(this IBuffer source, IBuffer destination)
        {
            CopyTo(source, 0, destination, 0, source.Length);
        }

        public static void CopyTo(this IBuffer source, uint sourceIndex, IBuffer destination, uint destinationIndex, uint count)
        {
            var from = Buffer.Of(source);
            var to = Buffer.Of(destination);
            if (sourceIndex + (long)count > from.Capacity || destinationIndex + (long)count > to.Capacity)
            {
                throw new ArgumentException("The buffers are too small for the copy.");
            }

            Array.Copy(from.Data, from.Offset + (int)sourceIndex, to.Data, to.Offset + (int)destinationIndex, (int)count);
            if (destinationIndex + count > to.Length)
            {
                to.Length = destinationIndex + count;
            }
        }

        public static byte GetByte(this IBuffer source, uint byteOffset)
        {
            var buffer = Buffer.Of(source);
            if (byteOffset >= buffer.Capacity)
            {
                throw new ArgumentOutOfRangeException("byteOffset");
            }

            return buffer.Data[buffer.Offset + (int)byteOffset];
        }

        public static Stream AsStream(this IBuffer source)
        {
            var buffer = Buffer.Of(source);
            return new MemoryStream(buffer.Data, buffer.Offset, (int)buffer.Length, true);
        }

        public static IBuffer GetWindowsRuntimeBuffer(this MemoryStream underlyingStream)
        {
            return GetWindowsRuntimeBuffer(underlyingStream, 0, (int)underlyingStream.Length);
        }

        public static IBuffer GetWindowsRuntimeBuffer(this MemoryStream underlyingStream, int positionInStream, int length)
        {
            if (underlyingStream == null)
            {
                throw new ArgumentNullException("underlyingStream");
            }

            ArraySegment<byte> data;
            if (!underlyingStream.TryGetBuffer(out data))
            {
                throw new UnauthorizedAccessException("The memory stream's buffer is not exposable.");
            }

            return new Buffer(data.Array, data.Offset + positionInStream, (uint)length, (uint)length);
        }
    }
}
