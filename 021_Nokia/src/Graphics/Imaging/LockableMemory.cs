/*
 * Wraps a managed array so native code can reach it. Lock pins the array and returns its address,
 * Unlock releases the pin, and Length gives the size in bytes. Dispose or the finalizer releases
 * any pin still held, and each step updates DiagnosticInfo counters.
 */
using Nokia.InteropServices.WindowsRuntime;
using System;
using System.Runtime.InteropServices;

namespace Nokia.Graphics.Imaging
{
    internal class LockableMemory<T> : Nokia.InteropServices.WindowsRuntime.ILockableMemory, IDisposable
    {
        private object m_data;
        private GCHandle m_pinnedHandle;
        private readonly uint m_length;
        private bool m_isDisposed;

        public LockableMemory(T[] data)
        {
            m_data = data;
            // Size in bytes uses the unmanaged element size, so ten ints give 40.
            m_length = (uint)(data.Length * Marshal.SizeOf(typeof(T)));
            DiagnosticInfo.IncrementCreatedLockableMemoryObjects();
        }

        ~LockableMemory()
        {
            Dispose(false);
        }

        public long Lock()
        {
            // Only one pin may be held at a time, so a second Lock before Unlock throws.
            if (m_pinnedHandle.IsAllocated)
            {
                throw new InvalidOperationException();
            }

            m_pinnedHandle = GCHandle.Alloc(m_data, GCHandleType.Pinned);
            DiagnosticInfo.IncrementAllocedPinnedGCHandles();
            // The address stays valid only until Unlock frees the pin.
            return m_pinnedHandle.AddrOfPinnedObject().ToInt64();
        }

        public void Unlock()
        {
            // Unlocking with no pin does nothing, so Dispose can call it unconditionally.
            if (!m_pinnedHandle.IsAllocated)
            {
                return;
            }

            m_pinnedHandle.Free();
            DiagnosticInfo.IncrementFreedPinnedGCHandles();
        }

        public uint Length
        {
            get
            {
                return m_length;
            }
        }

        private void Dispose(bool disposing)
        {
            if (m_isDisposed)
            {
                return;
            }

            m_isDisposed = true;
            if (disposing)
            {
                m_data = null;
                DiagnosticInfo.IncrementDisposedLockableMemoryObjects();
            }

            // Runs on both the Dispose and finalizer paths, so a pin is released even if Dispose
            // is never called.
            Unlock(); 
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
