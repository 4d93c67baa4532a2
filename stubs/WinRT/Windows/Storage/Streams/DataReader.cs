// Stand-in for Windows.Storage.Streams.DataReader (Windows Runtime): reads values from a buffer or
// from what LoadAsync brought in from an input stream.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
    public sealed class DataReader : IDisposable
    {
        private byte[] data = new byte[0];
        private int position;
        private IInputStream input;

        public DataReader(IInputStream inputStream)
        {
            if (inputStream == null)
            {
                throw new ArgumentNullException("inputStream");
            }

            this.input = inputStream;
        }

        private DataReader(byte[] data)
        {
            this.data = data;
        }

        public ByteOrder ByteOrder { get; set; }

        public UnicodeEncoding UnicodeEncoding { get; set; }

        public InputStreamOptions InputStreamOptions { get; set; }

        public uint UnconsumedBufferLength
        {
            get { return (uint)(this.data.Length - this.position); }
        }

        public static DataReader FromBuffer(IBuffer buffer)
        {
            return new DataReader(buffer.ToArray());
        }

        public IAsyncOperation<uint> LoadAsync(uint count)
        {
            if (this.input == null)
            {
                throw new InvalidOperationException("The reader has no input stream.");
            }

            var source = this.input;
            var options = this.InputStreamOptions;
            return AsyncInfo.Run(async token =>
            {
                var loaded = await source.ReadAsync(new Buffer(count), count, options).AsTask(token);
                var bytes = loaded.ToArray();
                var rest = new byte[this.data.Length - this.position + bytes.Length];
                Array.Copy(this.data, this.position, rest, 0, this.data.Length - this.position);
                Array.Copy(bytes, 0, rest, this.data.Length - this.position, bytes.Length);
                this.data = rest;
                this.position = 0;
                return (uint)bytes.Length;
            });
        }

        public byte ReadByte()
        {
            return this.Take(1)[0];
        }

        public void ReadBytes(byte[] value)
        {
            Array.Copy(this.Take(value.Length), value, value.Length);
        }

        public IBuffer ReadBuffer(uint length)
        {
            return this.Take((int)length).AsBuffer();
        }

        public bool ReadBoolean()
        {
            return this.ReadByte() != 0;
        }

        public short ReadInt16()
        {
            return BitConverter.ToInt16(this.TakeOrdered(2), 0);
        }

        public ushort ReadUInt16()
        {
            return BitConverter.ToUInt16(this.TakeOrdered(2), 0);
        }

        public int ReadInt32()
        {
            return BitConverter.ToInt32(this.TakeOrdered(4), 0);
        }

        public uint ReadUInt32()
        {
            return BitConverter.ToUInt32(this.TakeOrdered(4), 0);
        }

        public long ReadInt64()
        {
            return BitConverter.ToInt64(this.TakeOrdered(8), 0);
        }

        public ulong ReadUInt64()
        {
            return BitConverter.ToUInt64(this.TakeOrdered(8), 0);
        }

        public double ReadDouble()
        {
            return BitConverter.ToDouble(this.TakeOrdered(8), 0);
        }

        /// <summary>Reads a string of the given length in bytes (UTF-8) or code units (UTF-16).</summary>
        public string ReadString(uint codeUnitCount)
        {
            int bytes = this.UnicodeEncoding == UnicodeEncoding.Utf8 ? (int)codeUnitCount : (int)codeUnitCount * 2;
            return TextEncodings.Of(this.UnicodeEncoding).GetString(this.Take(bytes));
        }

        public IInputStream DetachStream()
        {
            var stream = this.input;
            this.input = null;
            return stream;
        }

        public void Dispose()
        {
            // As in the Windows Runtime, closing the reader closes a stream it still holds.
            if (this.input != null)
            {
                this.input.Dispose();
                this.input = null;
            }
        }

        private byte[] Take(int count)
        {
            if (count > this.data.Length - this.position)
            {
                throw new InvalidOperationException("The operation attempted to access data outside the valid range.");
            }

            var result = new byte[count];
            Array.Copy(this.data, this.position, result, 0, count);
            this.position += count;
            return result;
        }

        private byte[] TakeOrdered(int count)
        {
            var bytes = this.Take(count);
            if ((this.ByteOrder == ByteOrder.BigEndian) == BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }

            return bytes;
        }
    }
}
