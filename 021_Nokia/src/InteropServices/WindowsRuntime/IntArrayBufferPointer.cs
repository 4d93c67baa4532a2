/*
 * Pins an int array in memory and exposes its address and byte length through IBufferPointer; the
 * pin is held until the finalizer frees the handle.
 */
#region

using System.Runtime.InteropServices;

#endregion

namespace Nokia.InteropServices.WindowsRuntime
{
    internal class IntArrayBufferPointer : IBufferPointer
    {
        private readonly GCHandle dataHandle;
        private readonly uint length;

        public IntArrayBufferPointer(int[] data)
        {
            dataHandle = GCHandle.Alloc(data, GCHandleType.Pinned);
            // The length is in bytes, four per element, so 10 ints give 40.
            length = (uint) (data.Length*4); // 32bit int
        }

        ~IntArrayBufferPointer()
        {
            dataHandle.Free();
        }

        #region IBufferPointer Members

        public uint Length
        {
            get { return length; }
        }

        public int Ptr
        {
            get { return dataHandle.AddrOfPinnedObject().ToInt32(); }
        }

        #endregion
    }
}
