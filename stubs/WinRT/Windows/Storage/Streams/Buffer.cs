// Stand-in for Windows.Storage.Streams.Buffer (Windows Runtime): a byte array window.
using System;

namespace Windows.Storage.Streams
{
    public sealed class Buffer : IBuffer
    {
        private uint length;

        public Buffer(uint capacity)
            : this(new byte[capacity], 0, capacity, 0)
        {
        }

        internal Buffer(byte[] data, int offset, uint capacity, uint length)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if (offset < 0 || offset + (long)capacity > data.Length || length > capacity)
            {
                throw new ArgumentOutOfRangeException("capacity");
            }

            this.Data = data;
            this.Offset = offset;
            this.Capacity = capacity;
            this.length = length;
        }

        /// <summary>The array that holds the bytes (shared with the array a buffer was made from).</summary>
        internal byte[] Data { get; private set; }

        internal int Offset { get; private set; }

        public uint Capacity { get; private set; }

        public uint Length
        {
            get
            {
                return this.length;
            }

            set
            {
                if (value > this.Capacity)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                this.length = value;
            }
        }

        /// <summary>Gives the Buffer behind any IBuffer the stand-in made.</summary>
        internal static Buffer Of(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            var own = buffer as Buffer;
            if (own == null)
            {
                throw new ArgumentException("Only buffers made by the Windows Runtime stand-in can be read.", "buffer");
            }

            return own;
        }
    }
}
