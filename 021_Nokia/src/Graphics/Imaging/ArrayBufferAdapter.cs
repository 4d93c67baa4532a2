using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    /// Adapter class for IBuffer.
    /// </summary>
    internal class ArrayBufferAdapter<T> : IBuffer, IBufferByteAccess, IReleaseBufferByteAccess, IDisposable
    {
        /// <summary>
        /// Guards every field below; the finalizer, Buffer, ReleaseBuffer, Dispose and the IBuffer
        /// properties all take this lock.
        /// </summary>
        private readonly object m_lockObject;
        /// <summary>
        /// Number of outstanding Buffer() calls not yet matched by ReleaseBuffer(); the pin is held
        /// while this is above zero.
        /// </summary>
        private int m_refCount;
        private object m_data;
        private GCHandle m_pinnedHandle;
        private uint m_length;
        private readonly uint m_capacity;
        /// <summary>
        /// Set by Dispose(); actual cleanup waits until m_refCount drops to zero, so native code
        /// never loses a pinned address it still holds.
        /// </summary>
        private bool m_isDisposeRequested;
        private bool m_isDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayBufferAdapter"/> class.
        /// </summary>
        /// <param name="data">Array to adapt as an IBuffer.</param>
        /// <exception cref="ArgumentNullException"><paramref name="data"/> is null.</exception>
        public ArrayBufferAdapter(T[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            this.m_lockObject = new object();
            this.m_data = data;
            // Length is in bytes, not elements: e.g. 100 ints at 4 bytes each give 400.
            this.m_length = (uint)(data.Length * Marshal.SizeOf(typeof(T)));
            // Capacity is fixed at the array's byte size; Length may later shrink but never exceed
            // it.
            this.m_capacity = this.m_length;

            DiagnosticInfo.IncrementCreatedCloseableBufferObjects();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ArrayBufferAdapter"/> class.
        /// </summary>
        ~ArrayBufferAdapter()
        {
            // Exceptions are swallowed because an exception escaping a finalizer would end the
            // process.
            try
            {
                lock (this.m_lockObject)
                {
                    // Frees the pin even if ReleaseBuffer() was never called, since the object is
                    // unreachable anyway.
                    this.DisposeInternal();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets the pointer to the underlying buffer data.
        /// </summary>
        /// <param name="value">Pointer to buffer data.</param>
        /// <exception cref="ObjectDisposedException">Already disposed.</exception>
        void IBufferByteAccess.Buffer(out IntPtr value)
        {
            lock (this.m_lockObject)
            {
                this.ThrowIfDisposed();
                // Every successful call must be paired with one ReleaseBuffer(); the count goes up
                // before the address is handed out.
                ++this.m_refCount;

                // Pins only on the first outstanding access; nested callers share the same handle
                // and address.
                if (!this.m_pinnedHandle.IsAllocated)
                {
                    this.m_pinnedHandle = GCHandle.Alloc(this.m_data, GCHandleType.Pinned);
                    DiagnosticInfo.IncrementAllocedPinnedGCHandles();
                }

                value = this.m_pinnedHandle.AddrOfPinnedObject();
            }
        }

        /// <summary>
        /// Releases the underlying buffer data.
        /// </summary>
        /// <exception cref="InvalidOperationException">Buffer release has already been called.</exception>
        void IReleaseBufferByteAccess.ReleaseBuffer()
        {
            lock (this.m_lockObject)
            {
                // Guards against an unmatched release, which would otherwise make the count
                // negative and free an unallocated handle.
                if (this.m_refCount == 0)
                {
                    throw new InvalidOperationException("Attempted release when refcount is zero.");
                }

                --this.m_refCount;
                if (this.m_refCount == 0)
                {
                    // The last release unpins the array so the GC may move or collect it again.
                    this.m_pinnedHandle.Free();
                    DiagnosticInfo.IncrementFreedPinnedGCHandles();
                    // Completes a Dispose() that was deferred while native code still held the
                    // buffer.
                    this.TryDispose(); // There is no point to dispose before both Dispose() and ReleaseBuffer() have been called.
                }
            }
        }

        private void TryDispose()
        {
            // Does nothing until Dispose() has been requested, and only runs once.
            if (!this.m_isDisposeRequested || this.m_isDisposed)
            {
                return;
            }

            if (this.m_refCount == 0) // Not expecting ReleaseBuffer() to be called after Dispose()
            {
                this.DisposeInternal();
                // Cleanup is done, so the finalizer would have nothing left to do.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Idempotent; callers must hold m_lockObject.
        /// </summary>
        private void DisposeInternal()
        {
            if (this.m_isDisposed)
            {
                return;
            }

            this.m_isDisposed = true;

            // The handle may still be pinned only when reached from the finalizer with accesses
            // outstanding.
            if (this.m_pinnedHandle.IsAllocated)
            {
                this.m_pinnedHandle.Free();
            }

            // Drops the array reference so later Buffer() calls fail through ThrowIfDisposed
            // rather than re-pinning.
            this.m_data = null;
            DiagnosticInfo.IncrementDisposedCloseableBufferObjects();
        }

        private void ThrowIfDisposed()
        {
            if (this.m_isDisposed)
            {
                throw new ObjectDisposedException("Object is already disposed.");
            }
        }

        /// <summary>
        /// Disposes any unmanaged resources and performs other cleanup operations before the
        /// <see cref="ArrayBufferAdapter"/> is reclaimed by garbage collection.
        /// </summary>
        public void Dispose()
        {
            lock (this.m_lockObject)
            {
                this.m_isDisposeRequested = true;
                // If native code still holds the buffer, disposal is deferred to the final
                // ReleaseBuffer().
                this.TryDispose();
            }
        }

        /// <summary>
        /// Gets the total number of bytes allocated for the buffer.
        /// </summary>
        uint IBuffer.Capacity
        {
            get
            {
                uint value;
                lock (this.m_lockObject)
                {
                    value = this.m_capacity;
                }
                return value;
            }
        }

        /// <summary>
        /// Gets the number of bytes in the buffer that are being used.
        /// </summary>
        uint IBuffer.Length
        {
            get
            {
                uint value;
                lock (this.m_lockObject)
                {
                    value = this.m_length;
                }
                return value;
            }
            set
            {
                lock (this.m_lockObject)
                {
                    // Length is in bytes and is bounded by the array's byte size fixed at
                    // construction.
                    if (value > this.m_capacity)
                    {
                        throw new ArgumentException("Length cannot exceed Capacity.");
                    }

                    this.m_length = value;
                }
            }
        }
    }
}
