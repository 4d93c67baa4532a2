// Stand-in for Windows.Storage.Streams.DataWriter (Windows Runtime): collects values in memory until
// StoreAsync writes them to the output stream or DetachBuffer hands them over.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
    public sealed class DataWriter : IDisposable
    {
        private MemoryStream pending = new MemoryStream();
        private IOutputStream output;

        public DataWriter()
        {
        }

        public DataWriter(IOutputStream outputStream)
        {
            if (outputStream == null)
            {
                throw new ArgumentNullException("outputStream");
            }

            this.output = outputStream;
        }

        public ByteOrder ByteOrder { get; set; }

        public UnicodeEncoding UnicodeEncoding { get; set; }

        public uint UnstoredBufferLength
        {
            get { return (uint)this.pending.Length; }
        }

        public void WriteByte(byte value)
        {
            this.pending.WriteByte(value);
        }

        public void WriteBytes(byte[] value)
        {
            this.pending.Write(value, 0, value.Length);
        }

        public void WriteBuffer(IBuffer buffer)
        {
            this.WriteBytes(buffer.ToArray());
        }

        public void WriteBoolean(bool value)
        {
            this.pending.WriteByte(value ? (byte)1 : (byte)0);
        }

        public void WriteInt16(short value)
        {
            this.WriteOrdered(BitConverter.GetBytes(value));
        }

        public void WriteUInt16(ushort value)
        {
            this.WriteOrdered(BitConverter.GetBytes(value));
        }

        public void WriteInt32(int value)
        {
            this.WriteOrdered(BitConverter.GetBytes(value));
        }

        public void WriteUInt32(uint value)
        {
            this.WriteOrdered(BitConverter.GetBytes(value));
        }

        public void WriteInt64(long value)
        {
            this.WriteOrdered(BitConverter.GetBytes(value));
        }

        public void WriteUInt64(ulong value)
        {
            this.WriteOrdered(BitConverter.GetBytes(value));
        }

        public void WriteDouble(double value)
        {
            this.WriteOrdered(BitConverter.GetBytes(value));
        }

        /// <summary>Writes the text in the writer's encoding; returns its length in bytes.</summary>
        public uint WriteString(string value)
        {
            var bytes = TextEncodings.Of(this.UnicodeEncoding).GetBytes(value ?? string.Empty);
            this.WriteBytes(bytes);
            return (uint)bytes.Length;
        }

        public uint MeasureString(string value)
        {
            return (uint)TextEncodings.Of(this.UnicodeEncoding).GetByteCount(value ?? string.Empty);
        }

        public IBuffer DetachBuffer()
        {
            var bytes = this.pending.ToArray();
            this.pending = new MemoryStream();
            return bytes.AsBuffer();
        }

        public IAsyncOperation<uint> StoreAsync()
        {
            if (this.output == null)
            {
                throw new InvalidOperationException("The writer has no output stream.");
            }

            var buffer = this.DetachBuffer();
            var target = this.output;
            return AsyncInfo.Run(token => target.WriteAsync(buffer).AsTask(token));
        }

        public IAsyncOperation<bool> FlushAsync()
        {
            if (this.output == null)
            {
                throw new InvalidOperationException("The writer has no output stream.");
            }

            return this.output.FlushAsync();
        }

        public IOutputStream DetachStream()
        {
            var stream = this.output;
            this.output = null;
            return stream;
        }

        public void Dispose()
        {
            // As in the Windows Runtime, closing the writer closes a stream it still holds.
            if (this.output != null)
            {
                this.output.Dispose();
                this.output = null;
            }
        }

        private void WriteOrdered(byte[] bytes)
        {
            if ((this.ByteOrder == ByteOrder.BigEndian) == BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }

            this.WriteBytes(bytes);
        }
    }
}
