using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Storage.Streams;
using Nokia.Graphics.Imaging.Internals;

namespace Nokia.InteropServices.WindowsRuntime
{
    /// <summary>
    /// Wraps managed arrays for the native layer.
    /// </summary>
    public static class WindowsRuntimeBufferExtensions
    {
        /// <summary>
        /// Wraps a byte array for the native layer.
        /// </summary>
        /// <returns>Byte array wrapped into a IBuffer.</returns>
        public static IBuffer AsBufferWithRelease(this byte[] data)
        {
            // The element size is read from data[0] through Marshal.SizeOf, so an empty array
            // throws IndexOutOfRangeException and a null array throws NullReferenceException.
            // Wrapping a zero-size pixel array therefore fails. For byte the size is 1.
            return new ArrayBufferAdapter(
                data,
                arrayElementSize: Marshal.SizeOf(data[0]),
                arrayLength: data.Length,
                index: 0,
                length: data.Length
                );
        }

        /// <summary>
        /// Wraps a byte array for the native layer.
        /// </summary>
        /// <param name="data">The byte array to pass to the native layer.</param>
        /// <param name="index">The start index in the array.</param>
        /// <param name="length">The length of the buffer to be exposed.</param>
        /// <returns>Byte array wrapped into a IBuffer.</returns>
        public static IBuffer AsBufferWithRelease(this byte[] data, int index, int length)
        {
            // index and length count elements, matching the full-array overload, which passes
            // data.Length as the length. They are passed on without checks here.
            return new ArrayBufferAdapter(
                data,
                arrayElementSize: Marshal.SizeOf(data[0]),
                arrayLength: data.Length,
                index: index,
                length: length
                );
        }

        /// <summary>
        /// Wraps an int array for the native layer.
        /// </summary>
        /// <returns>Int array wrapped into a IBuffer.</returns>
        public static IBuffer AsBuffer(this int[] data)
        {
            // An int element is 4 bytes, so 10 ints expose 40 bytes. Empty and null arrays fail at
            // data[0], as for bytes.
            return new ArrayBufferAdapter(
                data,
                arrayElementSize: Marshal.SizeOf(data[0]),
                arrayLength: data.Length,
                index: 0,
                length: data.Length
                );
        }

        /// <summary>
        /// Wraps an int array for the native layer.
        /// </summary>
        /// <param name="data">The int array to pass to the native layer.</param>
        /// <param name="index">The start index in the array.</param>
        /// <param name="length">The length of the buffer to be exposed.</param>
        /// <returns>Int array wrapped into a IBuffer.</returns>
        public static IBuffer AsBuffer(this int[] data, int index, int length)
        {
            return new ArrayBufferAdapter(
                data,
                arrayElementSize: Marshal.SizeOf(data[0]),
                arrayLength: data.Length,
                index: index,
                length: length
                );
        }

        /// <summary>
        /// Wraps an uint array for the native layer.
        /// </summary>
        /// <returns>Uint array wrapped into a IBuffer.</returns>
        [CLSCompliant(false)]
        public static IBuffer AsBuffer(this uint[] data)
        {
            // Used by CustomEffectBase and CustomFilterBase to hand pixel arrays to the native
            // engine. Each uint is one 4-byte pixel.
            return new ArrayBufferAdapter(
                data,
                arrayElementSize: Marshal.SizeOf(data[0]),
                arrayLength: data.Length,
                index: 0,
                length: data.Length
                );
        }

        /// <summary>
        /// Wraps an uint array for the native layer.
        /// </summary>
        /// <param name="data">The uint array to pass to the native layer.</param>
        /// <param name="index">The start index in the array.</param>
        /// <param name="length">The length of the buffer to be exposed.</param>
        /// <returns>Uint array wrapped into a IBuffer.</returns>
        [CLSCompliant(false)]
        public static IBuffer AsBuffer(this uint[] data, int index, int length)
        {
            return new ArrayBufferAdapter(
                data,
                arrayElementSize: Marshal.SizeOf(data[0]),
                arrayLength: data.Length,
                index: index,
                length: length
                );
        }
    }
}
