using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging.Internals
{
    /// <summary>
    /// Provides Windows.Storage.Streams.IBuffer adapter for a .NET array. This way arrays can can be used, for instance, with functions that expect IBuffer instances.
    /// </summary>
    internal sealed class ArrayBufferAdapter : IBuffer, IBufferByteAccess, IAgileObject, IReleaseBufferByteAccess, IDisposable
    {
        /// <summary>
        /// Lock object for synchronization.
        /// </summary>
        private readonly object m_lockObject;

        /// <summary>
        /// Reference count of IBufferByteAccess.Buffer calls.
        /// </summary>
        private int m_refCount;

        /// <summary>
        /// Actual .NET array.
        /// </summary>
        private object m_data;

        /// <summary>
        /// GCHandle used to keep the array pinned in memory.
        /// </summary>
        private GCHandle m_pinnedHandle;
        /// <summary>
        /// Dispose may be requested while native code still holds the buffer pointer; the actual
        /// release then waits until the last ReleaseBuffer brings the count to zero.
        /// </summary>
        private bool m_isDisposeRequested;
        private bool m_isDisposed;

        /// <summary>
        /// Length of valid data.
        /// </summary>
        private uint m_length;

        /// <summary>
        /// Capacity of buffer.
        /// </summary>
        private readonly uint m_capacity;

        /// <summary>
        /// Initial offset of pinned pointer.
        /// </summary>
        private readonly int m_pointerOffset;

        /// <summary>
        /// Creates new instance of ArrayBufferAdapter that will pin the given array in memory when its IBufferByteAccess.Buffer method is called. An instance of ArrayBufferAdapter cannot be used after it is disposed.
        /// </summary>
        /// <param name="array">The managed array that this adapter wraps.</param>
        /// <param name="arrayElementSize">Size of single element in array.</param>
        /// <param name="arrayLength">Array length in elements.</param>
        /// <param name="index">Offset for the pinned pointer.</param>
        /// <param name="length">Length of allocated area.</param>
        public ArrayBufferAdapter(object array, int arrayElementSize, int arrayLength, int index, int length)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            if (!(array is Array))
            {
                throw new ArgumentException("Expected array.", "array");
            }

            // An index equal to the array length is rejected, so even a zero-length tail cannot be
            // addressed.
            if (index < 0 || index >= arrayLength)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            // The area must hold at least one element and end within the array; for example index
            // 2 and length 3 require an array length of at least 5.
            if (length <= 0 || index + length > arrayLength)
            {
                throw new ArgumentOutOfRangeException("length");
            }

            m_lockObject = new object();
            m_data = array;
            // The offset and length are kept in bytes; for example index 2 and length 3 with
            // 4-byte elements give an offset of 8 and a length of 12.
            m_pointerOffset = index * arrayElementSize;
            m_length = (uint)(length * arrayElementSize);
            m_capacity = m_length;
            DiagnosticInfo.IncrementCreatedCloseableBufferObjects();
        }

        ~ArrayBufferAdapter()
        {
            try
            {
                // By the time the finalizer runs nobody can hold the pointer any more, so disposal
                // goes ahead regardless of the reference count.
                lock (m_lockObject)
                {
                    DisposeInternal();
                }
            }
            catch (Exception)
            {
                // Destructor should never throw.
            }
        }

        /// <summary>
        /// Disposes the object once disposal was requested and no buffer access is outstanding.
        /// </summary>
        private void TryDispose()
        {
            if (!m_isDisposeRequested || m_isDisposed)
            {
                return;
            }

            // A pending dispose finishes only when no pointer is outstanding, so the pinned array
            // is never freed under native code that is still using it.
            if (m_refCount == 0)
            {
                DisposeInternal();

                // After disposing, the destructor does not have to be run anymore.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Performs the actual disposal.
        /// </summary>
        private void DisposeInternal()
        {
            if (m_isDisposed)
            {
                return;
            }

            // The flag is set first, so a repeated call returns early and the diagnostic counter
            // is bumped only once.
            m_isDisposed = true;

            if (m_pinnedHandle.IsAllocated)
            {
                m_pinnedHandle.Free();
            }

            m_data = null;

            DiagnosticInfo.IncrementDisposedCloseableBufferObjects();
        }

        /// <summary>
        /// Throws ObjectDisposedException if Dispose has been called.
        /// </summary>
        private void ThrowIfDisposed()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("Object is already disposed.");
            }
        }

        #region IDisposable implementation

        /// <summary>
        /// Repeated calls are harmless, because TryDispose returns once the object is disposed.
        /// </summary>
        void IDisposable.Dispose()
        {
            lock (m_lockObject)
            {
                m_isDisposeRequested = true;
                TryDispose();
            }
        }

        #endregion

        #region IBuffer implementation

        uint IBuffer.Capacity
        {
            get
            {
                lock (m_lockObject)
                {
                    return m_capacity;
                }
            }
        }

        uint IBuffer.Length
        {
            get
            {
                lock (m_lockObject)
                {
                    return m_length;
                }
            }

            set
            {
                lock (m_lockObject)
                {
                    // The capacity is fixed at construction, so the valid length can shrink or
                    // grow back only up to the original byte size.
                    if (value > m_capacity)
                    {
                        throw new ArgumentException("Length cannot exceed Capacity.");
                    }

                    m_length = value;
                }
            }
        }

        #endregion

        #region IBufferByteAccess

        IntPtr IBufferByteAccess.Buffer
        {
            get
            {
                lock (m_lockObject)
                {
                    ThrowIfDisposed();

                    // Each Buffer read must be matched by one ReleaseBuffer call; the array is
                    // pinned on the first read and stays pinned until the count returns to zero.
                    ++m_refCount;
                    if (!m_pinnedHandle.IsAllocated)
                    {
                        m_pinnedHandle = GCHandle.Alloc(m_data, GCHandleType.Pinned);
                        DiagnosticInfo.IncrementAllocedPinnedGCHandles();
                    }

                    // The returned pointer already includes the index offset, so callers see the
                    // wrapped area starting at byte zero.
                    return IntPtr.Add(m_pinnedHandle.AddrOfPinnedObject(), m_pointerOffset);
                }
            }
        }

        void IReleaseBufferByteAccess.ReleaseBuffer()
        {
            lock (m_lockObject)
            {
                // An unmatched release throws rather than letting the count go negative and free
                // the handle twice.
                if (m_refCount == 0)
                {
                    throw new InvalidOperationException("Attempted release when refcount is zero.");
                }

                --m_refCount;
                if (m_refCount == 0)
                {
                    // Unpinning here lets the garbage collector move the array again, so pointers
                    // handed out earlier must not be used after their release.
                    m_pinnedHandle.Free();
                    DiagnosticInfo.IncrementFreedPinnedGCHandles();
                    TryDispose();
                }
            }
        }

        #endregion
    }
}
